/*
 * Runs a four-step wizard over the logical tables, logical columns, their relations and two
 * metadata views. It loads these records, groups the columns and relations under their logical
 * tables, lists the records that could not be matched, and deletes the ones the user leaves
 * checked. Each Next click starts one worker thread that fills or drains the shared record lists,
 * then posts a refresh back to the UI thread with BeginInvoke. While a worker runs, the loading
 * panel sits on the current page, and its visibility is what blocks further Next clicks. The steps
 * must run in page order because each one uses the lists left by the one before.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using DevExpress.XtraEditors.Controls;
using Furious.Common;
using Furious.Data;
using Selvirio.Business;

namespace Selvirio.UI
{
    //清理逻辑数据源
    public class LogicalCleanForm : SelvirioForm
    {
        #region 字段

        /// <summary>
        /// Six sources loaded once when the form opens. DeleteRecord removes rows only from the
        /// four logical ones; the two views serve only as lookup targets for matching.
        /// </summary>
        private readonly SmartSource logicalTable = new SmartSource();
        private readonly SmartSource logicalColumn = new SmartSource();
        private readonly SmartSource logicalTableRelation = new SmartSource();
        private readonly SmartSource logicalColumnRelation = new SmartSource();
        private readonly SmartSource metedataTable = new SmartSource();
        private readonly SmartSource metedataColumn = new SmartSource();

        /// <summary>
        /// Deletion counters shown on the finish page: index 0 logical tables, 1 logical columns, 2
        /// table relations, 3 column relations. Each rises only when DeleteRecord finds and deletes
        /// a row.
        /// </summary>
        private readonly int[] delete = new int[4];
        private IHelper commHelper;
        /// <summary>
        /// Working copies of the loaded rows, one hashtable per row. Recombination removes each
        /// table and every column and relation it claims, so what stays in these lists afterwards
        /// has no owning logical table.
        /// </summary>
        private readonly List<IgnoreCaseHashtable> tableRecords = new List<IgnoreCaseHashtable>();
        private readonly List<IgnoreCaseHashtable> columnRecords = new List<IgnoreCaseHashtable>();
        private readonly List<IgnoreCaseHashtable> tableRelationRecords = new List<IgnoreCaseHashtable>();
        private readonly List<IgnoreCaseHashtable> columnRelationRecords = new List<IgnoreCaseHashtable>();
        private readonly List<IgnoreCaseHashtable> metedataTableRecords = new List<IgnoreCaseHashtable>();
        private readonly List<IgnoreCaseHashtable> metedataColumnRecords = new List<IgnoreCaseHashtable>();
        /// <summary>
        /// Table relations whose FForeignTableID matches no FRowID in the metadata table view.
        /// </summary>
        private readonly List<IgnoreCaseHashtable> errorTables = new List<IgnoreCaseHashtable>();
        /// <summary>
        /// Logical columns whose FLinkColumnID matches no FRowID in the metadata column view.
        /// </summary>
        private readonly List<IgnoreCaseHashtable> errorColumns = new List<IgnoreCaseHashtable>();
        /// <summary>
        /// Logical columns with a non-null FRelationTableID that matches none of their own table's
        /// relations; filled during recombination and read by the error and delete steps.
        /// </summary>
        private readonly List<IgnoreCaseHashtable> noExistColumns = new List<IgnoreCaseHashtable>();
        /// <summary>
        /// The most recent worker thread; only one runs at a time, since Next is refused while the
        /// loading panel is shown.
        /// </summary>
        private Thread currentThread;

        private System.ComponentModel.IContainer components;
        private DevExpress.XtraWizard.WizardControl wizardControl;
        private DevExpress.XtraWizard.WelcomeWizardPage wpStatistics;
        private DevExpress.XtraWizard.WizardPage wpRecombination;
        private DevExpress.XtraWizard.CompletionWizardPage wpFinish;
        private DevExpress.XtraWizard.WizardPage wpClean;
        private DevExpress.XtraEditors.LabelControl lbllogicalTable;
        private DevExpress.XtraEditors.LabelControl lbllogicalTableRelation;
        private DevExpress.XtraEditors.LabelControl lbllogicalColumn;
        private DevExpress.XtraEditors.PanelControl panStatistics;
        private DevExpress.XtraEditors.LabelControl lbllogicalColumnRelation;
        private DevExpress.XtraEditors.LabelControl lblColumnRelationCount;
        private DevExpress.XtraEditors.LabelControl lblTableRelationCount;
        private DevExpress.XtraEditors.LabelControl lblColumnCount;
        private DevExpress.XtraEditors.LabelControl lblTableCount;
        private DevExpress.XtraEditors.PanelControl panRead;
        private DevExpress.XtraEditors.PictureEdit pictureEdit1;
        private DevExpress.XtraTreeList.TreeList treeList;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colType;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colCaption;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colObject;
        private DevExpress.XtraEditors.CheckedListBoxControl clbcError;
        private DevExpress.XtraEditors.PanelControl panFinish;
        private DevExpress.XtraEditors.LabelControl lblCColumnRelationCount;
        private DevExpress.XtraEditors.LabelControl lblCTableRelationCount;
        private DevExpress.XtraEditors.LabelControl lblCColumnCount;
        private DevExpress.XtraEditors.LabelControl lblCTableCount;
        private DevExpress.XtraEditors.LabelControl labelControl5;
        private DevExpress.XtraEditors.LabelControl labelControl6;
        private DevExpress.XtraEditors.LabelControl labelControl7;
        private DevExpress.XtraEditors.LabelControl labelControl8;
        private DevExpress.XtraEditors.LabelControl lblMetedataColumnCount;
        private DevExpress.XtraEditors.LabelControl lblMetedataTableCount;
        private DevExpress.XtraEditors.LabelControl lblMetedataColumn;
        private DevExpress.XtraEditors.LabelControl lblMetedataTable;
        private System.Windows.Forms.Button button1;
        private DevExpress.Utils.ImageCollection imageSmall;
        #endregion

        #region 构造函数

        public LogicalCleanForm()
        {
            InitializeComponent();
        }

        #endregion

        #region 静态方法，启动清理逻辑数据源

        /// <summary>
        /// 启动清理逻辑数据源
        /// </summary>
        public static void CleanLogicalSources()
        {
            // Shown modally, so the call returns only when the wizard window is closed.
            LogicalCleanForm form = new LogicalCleanForm();
            form.ShowDialog();
        }
        #endregion

        #region 属性

        private bool CanNext
        {
            get
            {
                // The loading panel is visible from ShowPanRead until a worker's refresh hides it,
                // so Next is refused for the whole time a background step runs.
                return !panRead.Visible;
            }
        }

        public IHelper CommHelper
        {
            get
            {
                // Created lazily on first use; the first caller is the loading worker, through
                // DataTableToRecords.
                return commHelper ?? (commHelper = new Helper());
            }
        } 

        #endregion

        #region Form 方法重载

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // These keys are looked up by name later, for example "Table" when
            // ThreadCreateLogicalNode sets a node's icon.
            imageSmall.AddImage(Properties.Resources.Common_FunctionalNode, "Catalog");
            imageSmall.AddImage(Properties.Resources.Simg_Table, "Table");
            imageSmall.AddImage(Properties.Resources.Simg_Folder_Link, "TableLink");
            imageSmall.AddImage(Properties.Resources.Simg_Table_Setting, "TableSetting");
            imageSmall.AddImage(Properties.Resources.Simg_Column, "Column");
            imageSmall.AddImage(Properties.Resources.Simg_FilterColumn, "FilterColumn");
            imageSmall.AddImage(Properties.Resources.Simg_Field, "Field");

            // The loading panel goes up before the worker starts, so CanNext is already false. The
            // statistics stay hidden until RefreshStatistics swaps them in.
            ShowPanRead(wpStatistics);
            panStatistics.Visible = panStatistics.Enabled = false;
            //读取逻辑数据源统计数据
            ReadAllLogicalInfos();
        }

        #endregion

        #region 初始化SmartSource 方法

        /// <summary>
        /// 初始化SmartSource
        /// </summary>
        protected void InitializationSmartSource(SmartSource source, string sqlScript, string tableName, string primaryName)
        {
            // Configures a source for one table or view and loads it at once: the query has no
            // extra parameters, loading is capped at 2,000,000 records, and the table name doubles
            // as the key. The single primary column, named by the trimmed primaryName, is added to
            // both Columns and PrimaryColumns before the schema is initialised and the records are
            // reloaded.
            source.SourceScript = new SqlScript(sqlScript, string.Empty, string.Empty);
            source.DbAccess = DbSelvirio;
            source.LimitLoadRecords = 2000000;
            source.TableName = source.Key = tableName;
            SmartColumn primary = new SmartColumn();
            primary.FieldAlias = primary.FieldCaption = primary.FieldName = primaryName.Trim();
            source.Columns.Add(primary);
            source.PrimaryColumns.Add(primary);
            source.InitializationSchema();
            source.ReloadRecords();
        }

        #endregion

        #region XtraWizardNextClick 方法

        /// <summary>
        /// Dispatches on the page being left: statistics leads to recombination, recombination to
        /// the error list, and the error list to deletion. Each step only starts a worker; the
        /// wizard then moves to the next page, where the loading panel is already waiting.
        /// </summary>
        private void XtraWizardNextClick(object sender, DevExpress.XtraWizard.WizardCommandButtonClickEventArgs e)
        {
            try
            {
                if (!CanNext)
                {
                    // An exception with an empty message blocks the page change without showing
                    // any message box.
                    throw new Exception(String.Empty);
                }
                if (e.Page == wpStatistics)
                {
                    GotoRecombination();
                }
                else if (e.Page == wpRecombination)
                {
                    GotoEnumErrorData();
                }
                else if (e.Page == wpClean)
                {
                    GotoCleanErrorData();
                }
            }
            catch (Exception exception)
            {
                // Setting Handled keeps the wizard on the current page.
                e.Handled = true;
                if (exception is EditorValueException)
                {
                    ((EditorValueException)exception).Editor.Focus();
                }
                // Only non-empty messages reach the user, so the empty one thrown above stays
                // silent.
                if (exception.Message.Trim().Length > 0)
                {
                    LtMessageBox.MessageExclamation(exception.Message);
                }
            }
        }

        private void LogicalCleanFormFormClosing(object sender, FormClosingEventArgs e)
        {
            //如果窗口关闭而线程仍在执行，就关闭线程
            if (currentThread != null)
            {
                // The worker is aborted only while its state is Running or Background; a thread
                // that has finished is left alone.
                if (currentThread.ThreadState == ThreadState.Running || currentThread.ThreadState == ThreadState.Background)
                {
                    currentThread.Abort();
                }
            }
            // The form waits half a second on every close, whether or not a thread was aborted.
            Thread.Sleep(500);
        }

        #endregion

        #region 1、读取逻辑数据源统计数据

        /// <summary>
        /// 读取逻辑数据源统计数据
        /// </summary>
        public void ReadAllLogicalInfos()
        {
            // All loading happens off the UI thread. The six sources load in order, then each
            // table is turned into hashtable records. The lists are appended to here, not cleared.
            currentThread = new Thread(() =>
            {
                try
                {
                    InitializationSmartSource(logicalTable, "SELECT * FROM T_Metadata_LogicalTable ORDER BY FOrder", "T_Metadata_LogicalTable", "FRowID");
                    InitializationSmartSource(logicalColumn, "SELECT * FROM T_Metadata_LogicalColumn ORDER BY FOrder", "T_Metadata_LogicalColumn", "FRowID");
                    InitializationSmartSource(logicalTableRelation, "SELECT * FROM T_Metadata_LogicalTableRelation", "T_Metadata_LogicalTableRelation", "FRowID");
                    InitializationSmartSource(logicalColumnRelation, "SELECT * FROM T_Metadata_LogicalColumnRelation", "T_Metadata_LogicalColumnRelation", "FRowID");
                    InitializationSmartSource(metedataTable, "SELECT * FROM V_MetadataTable", "V_MetadataTable", "FRowID");
                    InitializationSmartSource(metedataColumn, "SELECT * FROM V_MetadataColumn ORDER BY FOrder", "V_MetadataColumn", "FRowID");

                    tableRecords.AddRange(DataTableToRecords(logicalTable.CurrentTable));
                    columnRecords.AddRange(DataTableToRecords(logicalColumn.CurrentTable));
                    tableRelationRecords.AddRange(DataTableToRecords(logicalTableRelation.CurrentTable));
                    columnRelationRecords.AddRange(DataTableToRecords(logicalColumnRelation.CurrentTable));
                    metedataTableRecords.AddRange(DataTableToRecords(metedataTable.CurrentTable));
                    metedataColumnRecords.AddRange(DataTableToRecords(metedataColumn.CurrentTable));

                    // Controls may only be touched on the UI thread, so the statistics refresh is
                    // posted there.
                    this.BeginInvoke(new ThreadStart(RefreshStatistics));
                }
                catch (Exception ex)
                {
                    // On failure the error is logged on the UI thread and no refresh is posted, so
                    // the loading panel stays up and Next remains blocked.
                    this.BeginInvoke(new ThreadStart(() => Logger.Error(ex)));                                
                }
            });
            currentThread.Start();
        }

        /// <summary>
        /// 刷新逻辑数据源统计数据
        /// </summary>
        public void RefreshStatistics()
        {
            // Swaps the loading panel for the statistics and centres them on the page. With the
            // designer sizes, a 623×335 page and a 235×181 panel give (194, 77).
            panRead.Visible = panRead.Enabled = false;
            panStatistics.Visible = panStatistics.Enabled = true;
            panStatistics.Location = new Point((wpStatistics.Width - panStatistics.Width) / 2, (wpStatistics.Height - panStatistics.Height) / 2);
            // Each label shows how many records were converted from the matching source.
            lblTableCount.Text = (logicalTable == null ? 0 : tableRecords.Count).ToString();
            lblColumnCount.Text = (logicalColumn == null ? 0 : columnRecords.Count).ToString();
            lblTableRelationCount.Text = (logicalTableRelation == null ? 0 : tableRelationRecords.Count).ToString();
            lblColumnRelationCount.Text = (logicalColumnRelation == null ? 0 : columnRelationRecords.Count).ToString();
            lblMetedataTableCount.Text = (metedataTable == null ? 0 : metedataTableRecords.Count).ToString();
            lblMetedataColumnCount.Text = (metedataColumn == null ? 0 : metedataColumnRecords.Count).ToString();
        }
        #endregion

        #region 2、重组逻辑数据源根节点数据

        /// <summary>
        /// 重组逻辑数据源根节点数据
        /// </summary>
        private void GotoRecombination()
        {
            // Shows the loader and clears the tree, which also drops the two sample nodes added in
            // the designer.
            ShowPanRead(wpRecombination);
            treeList.Visible = treeList.Enabled = false;
            treeList.Nodes.Clear();

            currentThread = new Thread(()=>
            {
                try
                {
                    // Both mismatch lists are rebuilt by the recombination loop below.
                    errorTables.Clear();
                    errorColumns.Clear();

                    // Always processes the first remaining table and then removes it, until none
                    // remain. An exception from RecombinationLogical ends the loop and skips the
                    // refresh.
                    while (tableRecords.Count > 0)
                    {
                        RecombinationLogical(tableRecords[0]);
                        RemoveRecord(tableRecords, tableRecords[0]);
                    }
                    // Posted after the loop, so every node append queued by
                    // ThreadCreateLogicalNode runs before the tree is shown.
                    this.BeginInvoke(new ThreadStart(RefreshRecombination));
                }
                catch (Exception exception)
                {
                    // Logged directly from the worker thread; the refresh is not posted, so the
                    // tree stays hidden.
                    Logger.Error(exception);
                }
            });
            currentThread.Start();
        }

        /// <summary>
        /// 刷新逻辑数据源根节点数据
        /// </summary>
        public void RefreshRecombination()
        {
            panRead.Visible = panRead.Enabled = false;
            treeList.Visible = treeList.Enabled = true;
            // Centres the tree: a 623×335 page and a 598×307 tree give (12, 14).
            treeList.Location = new Point((wpRecombination.Width - treeList.Width) / 2, (wpRecombination.Height - treeList.Height) / 2);
        }
        #endregion

        #region 3、枚举有错误的数据

        /// <summary>
        /// 枚举有错误的数据
        /// </summary>
        private void GotoEnumErrorData()
        {
            // Clears the checklist on the UI thread before the worker posts new items.
            ShowPanRead(wpClean);
            clbcError.Visible = clbcError.Enabled = false;
            clbcError.Items.Clear();

            currentThread = new Thread(()=>
            {
                try
                {
                    // List order: the two metadata-mismatch groups come first, unchecked, so they
                    // are kept unless the user ticks them. Then come the columns with an unmatched
                    // relation table and the leftovers no logical table claimed; these are
                    // checked, so they are deleted by default. Each line shows the resource format
                    // string filled with the named field.
                    ThreadEnumRecords(errorTables, Properties.Resources.LogicalCleanForm_NoExistMetaDataTable, "FTableName", false);
                    ThreadEnumRecords(errorColumns, Properties.Resources.LogicalCleanForm_NoExistMetaDataColumn, "FColumnName", false);
                    ThreadEnumRecords(noExistColumns, Properties.Resources.LogicalCleanForm_NoExistRelationColumn, "FAlias", true);
                    ThreadEnumRecords(tableRecords, Properties.Resources.LogicalCleanForm_SurplusTable, "FAlias", true);
                    ThreadEnumRecords(columnRecords, Properties.Resources.LogicalCleanForm_SurplusColumn, "FAlias", true);
                    ThreadEnumRecords(tableRelationRecords, Properties.Resources.LogicalCleanForm_SurplusTableRelation, "FRowID", true);
                    ThreadEnumRecords(columnRelationRecords, Properties.Resources.LogicalCleanForm_SurplusColumnRelation, "FRowID", true);
                    // Posted after every item add, so the BeginInvoke queue runs all the adds
                    // before the list is shown.
                    this.BeginInvoke(new ThreadStart(RefreshCleanInfo));
                }
                catch (Exception ex)
                {
                    this.BeginInvoke(new ThreadStart(() => Logger.Error(ex)));
                }
            });
            currentThread.Start();
        }

        /// <summary>
        /// 刷新数据清理信息
        /// </summary>
        public void RefreshCleanInfo()
        {
            panRead.Visible = panRead.Enabled = false;
            clbcError.Visible = clbcError.Enabled = true;
            // Centres the list: a 623×335 page and a 598×306 list give (12, 14).
            clbcError.Location = new Point((wpClean.Width - clbcError.Width) / 2, (wpClean.Height - clbcError.Height) / 2);
        }
        #endregion

        #region 4、清理发送错误的数据

        /// <summary>
        /// 清理发送错误的数据
        /// </summary>
        private void GotoCleanErrorData()
        {
            ShowPanRead(wpFinish);
            panFinish.Visible = panFinish.Enabled = false;

            // Checked items are read here on the UI thread, before the worker starts. Each checked
            // entry is a ListBoxItem whose Value is the ImageComboBoxItem added in
            // ThreadEnumRecords, and that item's Value is the record itself.
            List<IgnoreCaseHashtable> cleanRecords = new List<IgnoreCaseHashtable>();
            foreach (object o in clbcError.CheckedItems)
            {
                IgnoreCaseHashtable record = (IgnoreCaseHashtable)((ImageComboBoxItem)((ListBoxItem)o).Value).Value;
                cleanRecords.Add(record);
            }

            currentThread = new Thread(() =>
            {
                try
                {
                    // Deletes one record at a time; the counters in delete grow as rows are found.
                    foreach (IgnoreCaseHashtable o in cleanRecords)
                    {
                        DeleteRecord(o);
                    }
                    // Posted only after every deletion has run; an exception skips it and leaves
                    // the loading panel up.
                    this.BeginInvoke(new ThreadStart(RefreshFinishInfo));
                }
                catch (Exception ex)
                {
                    this.BeginInvoke(new ThreadStart(() => Logger.Error(ex)));
                }
            });
            currentThread.Start();
        }

        /// <summary>
        /// 刷新清理数据记录信息
        /// </summary>
        public void RefreshFinishInfo()
        {
            panRead.Visible = panRead.Enabled = false;
            panFinish.Visible = panFinish.Enabled = true;
            panFinish.Location = new Point((wpFinish.Width - panFinish.Width) / 2, (wpFinish.Height - panFinish.Height) / 2);
            // The four labels follow the index order of the delete array.
            lblCTableCount.Text = delete[0].ToString();
            lblCColumnCount.Text = delete[1].ToString();
            lblCTableRelationCount.Text = delete[2].ToString();
            lblCColumnRelationCount.Text = delete[3].ToString();
        }
        #endregion

        #region 方法

        /// <summary>
        /// 重组一个逻辑表节点
        /// </summary>
        private void RecombinationLogical(IgnoreCaseHashtable logical)
        {
            // Null entries are skipped.
            if (logical == null)
            {
                return;
            }
            // The unboxing cast throws if FRowID is null or not a Guid.
            Guid logicalId = (Guid)logical["FRowID"];

            // Gathers everything owned by this table: columns and table relations matched by
            // FLogicalTableID, then the column relations of each of those table relations matched
            // by FTableRelationID.
            List<IgnoreCaseHashtable> logicalColumns = FindRecords(columnRecords, "FLogicalTableID", logicalId);
            List<IgnoreCaseHashtable> tableRelations = FindRecords(tableRelationRecords, "FLogicalTableID", logicalId);
            List<IgnoreCaseHashtable> columnRelations = new List<IgnoreCaseHashtable>();
            List<IgnoreCaseHashtable> metadataTables = new List<IgnoreCaseHashtable>();
            List<IgnoreCaseHashtable> metadataColumns = new List<IgnoreCaseHashtable>();

            foreach (IgnoreCaseHashtable tableRelation in tableRelations)
            {
                columnRelations.AddRange(FindRecords(columnRelationRecords,
                                                     "FTableRelationID",
                                                     tableRelation["FRowID"]));
            }

            //找没有匹配表关系的表字段
            foreach (IgnoreCaseHashtable logicalColumn in logicalColumns)
            {
                // Columns without a relation table are not checked. For the rest, a
                // FRelationTableID that equals no FRowID among this table's own relations puts the
                // column in noExistColumns, even when some other table owns that relation.
                if(logicalColumn["FRelationTableID"] == null || logicalColumn["FRelationTableID"] == DBNull.Value)
                {
                    continue;
                }
                bool isExists = false;
                foreach (IgnoreCaseHashtable tableRelation in tableRelations)
                {
                    if(Equals(tableRelation["FRowID"], logicalColumn["FRelationTableID"]))
                    {
                        isExists = true;
                        break;
                    }
                }
                if(!isExists)
                {
                    noExistColumns.Add(logicalColumn);
                }
            }

            foreach (IgnoreCaseHashtable tableRelation in tableRelations)
            {
                // Each table relation must point through FForeignTableID at a row of the metadata
                // table view; a miss records the relation in errorTables.
                IgnoreCaseHashtable metadataTable = FindRecord(metedataTableRecords, "FRowID", tableRelation["FForeignTableID"]);
                if(metadataTable != null)
                {
                    metadataTables.Add(metadataTable);
                }
                else
                {
                    errorTables.Add(tableRelation);
                }
            }
            foreach (IgnoreCaseHashtable logicalColumn in logicalColumns)
            {
                // Each column must likewise point through FLinkColumnID at a row of the metadata
                // column view; a miss records the column in errorColumns.
                IgnoreCaseHashtable metadataColumn = FindRecord(metedataColumnRecords, "FRowID", logicalColumn["FLinkColumnID"]);
                if(metadataColumn != null)
                {
                    metadataColumns.Add(metadataColumn);
                }
                else
                {
                    errorColumns.Add(logicalColumn);
                }
            }

            // The node is posted before the gathered records are removed from the pools below.
            ThreadCreateLogicalNode(logical, logicalColumns, tableRelations, columnRelations, metadataTables, metadataColumns);

            // Removing the claimed records leaves only unowned rows in the pools for the error
            // step. Example: table A owns columns c1 and c2, and c3 names a table ID that no table
            // has. After all tables are processed, only c3 remains in columnRecords.
            RemoveRecords(columnRecords, logicalColumns);
            RemoveRecords(tableRelationRecords, tableRelations);
            RemoveRecords(columnRelationRecords, columnRelations);
        }

        /// <summary>
        /// Posts one checklist item per non-null record, with its text from formatString filled
        /// with record[property] and the record as the item's value; check sets the initial tick.
        /// Items are added through BeginInvoke because this runs on the worker.
        /// </summary>
        private void ThreadEnumRecords(List<IgnoreCaseHashtable> records, string formatString, string property, bool check)
        {
            foreach (IgnoreCaseHashtable record in records)
            {
                if(record != null)
                {
                    var recordTemp = record;
                    this.BeginInvoke(new ThreadStart(() => clbcError.Items.Add(new ImageComboBoxItem(string.Format(formatString, recordTemp[property]),
                                                                                                                recordTemp),
                                                                               check)));                    
                }
            }
        }

        private void DeleteRecord(IgnoreCaseHashtable record)
        {
            // The first list found to contain the record decides which source and counter are
            // used. The order is tables, then columns (including both column mismatch lists), then
            // table relations (including errorTables), then column relations. Example: a relation
            // from errorTables is in no earlier list, so its row is looked up in the table
            // relation source and delete[2] rises by one.
            if (tableRecords.Contains(record))
            {
                // The row is found by a DataTable filter on its FRowID text. Only the first match
                // is deleted, and the counter moves only if a row was found.
                DataRow[] rows = logicalTable.CurrentTable.Select(String.Format("FRowID = '{0}'", record["FRowID"]));
                if (rows.Length > 0)
                {
                    rows[0].Delete();
                    delete[0]++;
                }
            }
            else if(columnRecords.Contains(record) || noExistColumns.Contains(record) || errorColumns.Contains(record))
            {
                DataRow[] rows = logicalColumn.CurrentTable.Select(String.Format("FRowID = '{0}'", record["FRowID"]));
                if (rows.Length > 0)
                {
                    rows[0].Delete();
                    delete[1]++;
                }
            }
            else if (tableRelationRecords.Contains(record) || errorTables.Contains(record))
            {
                DataRow[] rows = logicalTableRelation.CurrentTable.Select(String.Format("FRowID = '{0}'", record["FRowID"]));
                if (rows.Length > 0)
                {
                    rows[0].Delete();
                    delete[2]++;
                }
            }
            else if (columnRelationRecords.Contains(record))
            {
                DataRow[] rows = logicalColumnRelation.CurrentTable.Select(String.Format("FRowID = '{0}'", record["FRowID"]));
                if (rows.Length > 0)
                {
                    rows[0].Delete();
                    delete[3]++;
                }
            }
            // All four sources accept their changes after every single record, whichever one was
            // touched.
            logicalTable.AcceptChanges();
            logicalColumn.AcceptChanges();
            logicalTableRelation.AcceptChanges();
            logicalColumnRelation.AcceptChanges();
        }

        private void ThreadCreateLogicalNode(IgnoreCaseHashtable logical,
                                             List<IgnoreCaseHashtable> logicalColumns,
                                             List<IgnoreCaseHashtable> tableRelations,
                                             List<IgnoreCaseHashtable> columnRelations,
                                             List<IgnoreCaseHashtable> metadataTables,
                                             List<IgnoreCaseHashtable> metadataColumns)
        {
            this.BeginInvoke(new ThreadStart(() =>
                {
                    // Appends a root node (parent -1) holding the type, the name from
                    // CommHelper.GetLocalName and the record. It runs on the UI thread through
                    // BeginInvoke because the caller is the recombination worker.
                    var node=
                    treeList.AppendNode(new object[]
                                    {
                                        MetadataNodeType.LogicalTable,
                                        CommHelper.GetLocalName(logical),
                                        logical
                                    }, -1);
                    // The icon index is found from the "Table" key added in OnLoad.
                    node.ImageIndex = node.SelectImageIndex = imageSmall.Images.IndexOf(imageSmall.Images["Table"]);
                    node.Expanded = true;
                }));
        }

        /// <summary>
        /// One loading panel is shared by all pages: it is detached from whichever page holds it
        /// and added to the given one, since a control has a single parent. It is then centred; on
        /// a 623×335 page the 200×113 panel lands at (211, 111).
        /// </summary>
        private void ShowPanRead(Control parentControl)
        {
            if (panRead.Parent != null)
            {
                panRead.Parent.Controls.Remove(panRead);
            }
            parentControl.Controls.Add(panRead);
            panRead.Location = new Point((parentControl.Width - panRead.Width) / 2,
                                         (parentControl.Height - panRead.Height) / 2);
            panRead.Visible = panRead.Enabled = true;
        }

        /// <summary>
        /// Builds one hashtable per row, in row order, through CommHelper.GetHashtableByRow.
        /// </summary>
        private List<IgnoreCaseHashtable> DataTableToRecords(DataTable table)
        {
            List<IgnoreCaseHashtable> records = new List<IgnoreCaseHashtable>();
            foreach (DataRow row in table.Rows)
            {
                records.Add(CommHelper.GetHashtableByRow(row));
            }
            return records;
        }

        /// <summary>
        /// Returns the first record whose field equals value by object.Equals, so boxed Guids
        /// compare by value. Returns null for an empty list or when nothing matches.
        /// </summary>
        private IgnoreCaseHashtable FindRecord(List<IgnoreCaseHashtable> records, string property, object value)
        {
            if (records == null || records.Count <= 0)
            {
                return null;
            }
            foreach (IgnoreCaseHashtable record in records)
            {
                if (Equals(record[property], value))
                {
                    return record;
                }
            }
            return null;
        }

        /// <summary>
        /// Uses the same match as FindRecord but returns every hit. The list is empty, never null,
        /// when nothing matches.
        /// </summary>
        private List<IgnoreCaseHashtable> FindRecords(List<IgnoreCaseHashtable> records, string property, object value)
        {
            List<IgnoreCaseHashtable> findRecords = new List<IgnoreCaseHashtable>();

            if (records == null || records.Count <= 0)
            {
                return findRecords;
            }
            foreach (IgnoreCaseHashtable record in records)
            {
                if (Equals(record[property], value))
                {
                    findRecords.Add(record);
                }
            }
            return findRecords;
        }

        /// <summary>
        /// Removes the first occurrence only; a record absent from the list is ignored.
        /// </summary>
        private void RemoveRecord(List<IgnoreCaseHashtable> records, IgnoreCaseHashtable removeRecord)
        {
            if (records.Contains(removeRecord))
            {
                records.Remove(removeRecord);
            }
        }

        /// <summary>
        /// Removes each given record once from records; records not present are skipped.
        /// </summary>
        private void RemoveRecords(List<IgnoreCaseHashtable> records, List<IgnoreCaseHashtable> removeRecords)
        {
            foreach (IgnoreCaseHashtable removeRecord in removeRecords)
            {
                if (records.Contains(removeRecord))
                {
                    records.Remove(removeRecord);
                }
            }
        }
        #endregion

        #region 释放方法

        /// <summary>
        /// Disposes the designer's component container, which holds the image collection, then the
        /// base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// Designer layout. The page order is statistics, recombination, clean, finish, and
        /// XtraWizardNextClick follows that order. NextClick and FormClosing are wired here. The
        /// two tree nodes added here are sample content that GotoRecombination clears.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LogicalCleanForm));
            this.wizardControl = new DevExpress.XtraWizard.WizardControl();
            this.wpStatistics = new DevExpress.XtraWizard.WelcomeWizardPage();
            this.panRead = new DevExpress.XtraEditors.PanelControl();
            this.pictureEdit1 = new DevExpress.XtraEditors.PictureEdit();
            this.panStatistics = new DevExpress.XtraEditors.PanelControl();
            this.button1 = new System.Windows.Forms.Button();
            this.lblMetedataColumnCount = new DevExpress.XtraEditors.LabelControl();
            this.lblMetedataTableCount = new DevExpress.XtraEditors.LabelControl();
            this.lblMetedataColumn = new DevExpress.XtraEditors.LabelControl();
            this.lblMetedataTable = new DevExpress.XtraEditors.LabelControl();
            this.lblColumnRelationCount = new DevExpress.XtraEditors.LabelControl();
            this.lblTableRelationCount = new DevExpress.XtraEditors.LabelControl();
            this.lblColumnCount = new DevExpress.XtraEditors.LabelControl();
            this.lblTableCount = new DevExpress.XtraEditors.LabelControl();
            this.lbllogicalTable = new DevExpress.XtraEditors.LabelControl();
            this.lbllogicalColumnRelation = new DevExpress.XtraEditors.LabelControl();
            this.lbllogicalColumn = new DevExpress.XtraEditors.LabelControl();
            this.lbllogicalTableRelation = new DevExpress.XtraEditors.LabelControl();
            this.wpRecombination = new DevExpress.XtraWizard.WizardPage();
            this.treeList = new DevExpress.XtraTreeList.TreeList();
            this.colType = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colCaption = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colObject = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.imageSmall = new DevExpress.Utils.ImageCollection(this.components);
            this.wpFinish = new DevExpress.XtraWizard.CompletionWizardPage();
            this.panFinish = new DevExpress.XtraEditors.PanelControl();
            this.lblCColumnRelationCount = new DevExpress.XtraEditors.LabelControl();
            this.lblCTableRelationCount = new DevExpress.XtraEditors.LabelControl();
            this.lblCColumnCount = new DevExpress.XtraEditors.LabelControl();
            this.lblCTableCount = new DevExpress.XtraEditors.LabelControl();
            this.labelControl5 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl6 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl7 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl8 = new DevExpress.XtraEditors.LabelControl();
            this.wpClean = new DevExpress.XtraWizard.WizardPage();
            this.clbcError = new DevExpress.XtraEditors.CheckedListBoxControl();
            ((System.ComponentModel.ISupportInitialize)(this.wizardControl)).BeginInit();
            this.wizardControl.SuspendLayout();
            this.wpStatistics.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panRead)).BeginInit();
            this.panRead.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panStatistics)).BeginInit();
            this.panStatistics.SuspendLayout();
            this.wpRecombination.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.treeList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageSmall)).BeginInit();
            this.wpFinish.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panFinish)).BeginInit();
            this.panFinish.SuspendLayout();
            this.wpClean.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.clbcError)).BeginInit();
            this.SuspendLayout();
            // 
            // wizardControl
            // 
            this.wizardControl.Controls.Add(this.wpStatistics);
            this.wizardControl.Controls.Add(this.wpRecombination);
            this.wizardControl.Controls.Add(this.wpFinish);
            this.wizardControl.Controls.Add(this.wpClean);
            this.wizardControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wizardControl.Location = new System.Drawing.Point(0, 0);
            this.wizardControl.Name = "wizardControl";
            this.wizardControl.Pages.AddRange(new DevExpress.XtraWizard.BaseWizardPage[] {
            this.wpStatistics,
            this.wpRecombination,
            this.wpClean,
            this.wpFinish});
            this.wizardControl.Size = new System.Drawing.Size(683, 497);
            this.wizardControl.Text = "清理逻辑数据源中所有冗余数据";
            this.wizardControl.WizardStyle = DevExpress.XtraWizard.WizardStyle.WizardAero;
            this.wizardControl.NextClick += new DevExpress.XtraWizard.WizardCommandButtonClickEventHandler(this.XtraWizardNextClick);
            // 
            // wpStatistics
            // 
            this.wpStatistics.Controls.Add(this.panRead);
            this.wpStatistics.Controls.Add(this.panStatistics);
            this.wpStatistics.Name = "wpStatistics";
            this.wpStatistics.Size = new System.Drawing.Size(623, 335);
            this.wpStatistics.Text = "读取逻辑数据源全部数据";
            // 
            // panRead
            // 
            this.panRead.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.panRead.Appearance.Options.UseBackColor = true;
            this.panRead.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panRead.Controls.Add(this.pictureEdit1);
            this.panRead.Location = new System.Drawing.Point(218, 218);
            this.panRead.Name = "panRead";
            this.panRead.Size = new System.Drawing.Size(200, 113);
            this.panRead.TabIndex = 5;
            // 
            // pictureEdit1
            // 
            this.pictureEdit1.EditValue = global::Selvirio.UI.Properties.Resources.Loading;
            this.pictureEdit1.Location = new System.Drawing.Point(48, 3);
            this.pictureEdit1.Name = "pictureEdit1";
            this.pictureEdit1.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pictureEdit1.Size = new System.Drawing.Size(105, 107);
            this.pictureEdit1.TabIndex = 0;
            // 
            // panStatistics
            // 
            this.panStatistics.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.panStatistics.Appearance.Options.UseBackColor = true;
            this.panStatistics.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panStatistics.Controls.Add(this.button1);
            this.panStatistics.Controls.Add(this.lblMetedataColumnCount);
            this.panStatistics.Controls.Add(this.lblMetedataTableCount);
            this.panStatistics.Controls.Add(this.lblMetedataColumn);
            this.panStatistics.Controls.Add(this.lblMetedataTable);
            this.panStatistics.Controls.Add(this.lblColumnRelationCount);
            this.panStatistics.Controls.Add(this.lblTableRelationCount);
            this.panStatistics.Controls.Add(this.lblColumnCount);
            this.panStatistics.Controls.Add(this.lblTableCount);
            this.panStatistics.Controls.Add(this.lbllogicalTable);
            this.panStatistics.Controls.Add(this.lbllogicalColumnRelation);
            this.panStatistics.Controls.Add(this.lbllogicalColumn);
            this.panStatistics.Controls.Add(this.lbllogicalTableRelation);
            this.panStatistics.Location = new System.Drawing.Point(199, 31);
            this.panStatistics.Name = "panStatistics";
            this.panStatistics.Size = new System.Drawing.Size(235, 181);
            this.panStatistics.TabIndex = 4;
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(16, 120);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(200, 1);
            this.button1.TabIndex = 12;
            this.button1.Text = "button1";
            this.button1.UseVisualStyleBackColor = true;
            // 
            // lblMetedataColumnCount
            // 
            this.lblMetedataColumnCount.Location = new System.Drawing.Point(170, 154);
            this.lblMetedataColumnCount.Name = "lblMetedataColumnCount";
            this.lblMetedataColumnCount.Size = new System.Drawing.Size(45, 14);
            this.lblMetedataColumnCount.TabIndex = 11;
            this.lblMetedataColumnCount.Text = "100   条";
            // 
            // lblMetedataTableCount
            // 
            this.lblMetedataTableCount.Location = new System.Drawing.Point(170, 128);
            this.lblMetedataTableCount.Name = "lblMetedataTableCount";
            this.lblMetedataTableCount.Size = new System.Drawing.Size(45, 14);
            this.lblMetedataTableCount.TabIndex = 10;
            this.lblMetedataTableCount.Text = "100   条";
            // 
            // lblMetedataColumn
            // 
            this.lblMetedataColumn.Location = new System.Drawing.Point(56, 154);
            this.lblMetedataColumn.Name = "lblMetedataColumn";
            this.lblMetedataColumn.Size = new System.Drawing.Size(72, 14);
            this.lblMetedataColumn.TabIndex = 9;
            this.lblMetedataColumn.Text = "视图列总数：";
            // 
            // lblMetedataTable
            // 
            this.lblMetedataTable.Location = new System.Drawing.Point(56, 128);
            this.lblMetedataTable.Name = "lblMetedataTable";
            this.lblMetedataTable.Size = new System.Drawing.Size(72, 14);
            this.lblMetedataTable.TabIndex = 8;
            this.lblMetedataTable.Text = "视图表总数：";
            // 
            // lblColumnRelationCount
            // 
            this.lblColumnRelationCount.Location = new System.Drawing.Point(133, 98);
            this.lblColumnRelationCount.Name = "lblColumnRelationCount";
            this.lblColumnRelationCount.Size = new System.Drawing.Size(45, 14);
            this.lblColumnRelationCount.TabIndex = 7;
            this.lblColumnRelationCount.Text = "100   条";
            // 
            // lblTableRelationCount
            // 
            this.lblTableRelationCount.Location = new System.Drawing.Point(133, 72);
            this.lblTableRelationCount.Name = "lblTableRelationCount";
            this.lblTableRelationCount.Size = new System.Drawing.Size(45, 14);
            this.lblTableRelationCount.TabIndex = 6;
            this.lblTableRelationCount.Text = "100   条";
            // 
            // lblColumnCount
            // 
            this.lblColumnCount.Location = new System.Drawing.Point(133, 46);
            this.lblColumnCount.Name = "lblColumnCount";
            this.lblColumnCount.Size = new System.Drawing.Size(45, 14);
            this.lblColumnCount.TabIndex = 5;
            this.lblColumnCount.Text = "100   条";
            // 
            // lblTableCount
            // 
            this.lblTableCount.Location = new System.Drawing.Point(133, 20);
            this.lblTableCount.Name = "lblTableCount";
            this.lblTableCount.Size = new System.Drawing.Size(45, 14);
            this.lblTableCount.TabIndex = 4;
            this.lblTableCount.Text = "100   条";
            // 
            // lbllogicalTable
            // 
            this.lbllogicalTable.Location = new System.Drawing.Point(19, 20);
            this.lbllogicalTable.Name = "lbllogicalTable";
            this.lbllogicalTable.Size = new System.Drawing.Size(72, 14);
            this.lbllogicalTable.TabIndex = 0;
            this.lbllogicalTable.Text = "逻辑表总数：";
            // 
            // lbllogicalColumnRelation
            // 
            this.lbllogicalColumnRelation.Location = new System.Drawing.Point(19, 98);
            this.lbllogicalColumnRelation.Name = "lbllogicalColumnRelation";
            this.lbllogicalColumnRelation.Size = new System.Drawing.Size(96, 14);
            this.lbllogicalColumnRelation.TabIndex = 3;
            this.lbllogicalColumnRelation.Text = "逻辑列关系总数：";
            // 
            // lbllogicalColumn
            // 
            this.lbllogicalColumn.Location = new System.Drawing.Point(19, 46);
            this.lbllogicalColumn.Name = "lbllogicalColumn";
            this.lbllogicalColumn.Size = new System.Drawing.Size(72, 14);
            this.lbllogicalColumn.TabIndex = 1;
            this.lbllogicalColumn.Text = "逻辑列总数：";
            // 
            // lbllogicalTableRelation
            // 
            this.lbllogicalTableRelation.Location = new System.Drawing.Point(19, 72);
            this.lbllogicalTableRelation.Name = "lbllogicalTableRelation";
            this.lbllogicalTableRelation.Size = new System.Drawing.Size(96, 14);
            this.lbllogicalTableRelation.TabIndex = 2;
            this.lbllogicalTableRelation.Text = "逻辑表关系总数：";
            // 
            // wpRecombination
            // 
            this.wpRecombination.Controls.Add(this.treeList);
            this.wpRecombination.Name = "wpRecombination";
            this.wpRecombination.Size = new System.Drawing.Size(623, 335);
            this.wpRecombination.Text = "重组所有逻辑数据源结构";
            // 
            // treeList
            // 
            this.treeList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.treeList.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.colType,
            this.colCaption,
            this.colObject});
            this.treeList.Location = new System.Drawing.Point(13, 14);
            this.treeList.Name = "treeList";
            this.treeList.BeginUnboundLoad();
            this.treeList.AppendNode(new object[] {
            null,
            "系统功能清单",
            null}, -1);
            this.treeList.AppendNode(new object[] {
            null,
            "条形码基础设置",
            null}, 0);
            this.treeList.EndUnboundLoad();
            this.treeList.OptionsBehavior.Editable = false;
            this.treeList.OptionsMenu.EnableColumnMenu = false;
            this.treeList.OptionsMenu.EnableFooterMenu = false;
            this.treeList.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.treeList.OptionsView.ShowColumns = false;
            this.treeList.OptionsView.ShowHorzLines = false;
            this.treeList.OptionsView.ShowIndentAsRowStyle = true;
            this.treeList.OptionsView.ShowIndicator = false;
            this.treeList.OptionsView.ShowVertLines = false;
            this.treeList.SelectImageList = this.imageSmall;
            this.treeList.Size = new System.Drawing.Size(598, 307);
            this.treeList.TabIndex = 1;
            this.treeList.TreeLineStyle = DevExpress.XtraTreeList.LineStyle.Solid;
            // 
            // colType
            // 
            this.colType.Caption = "节点类型";
            this.colType.FieldName = "FType";
            this.colType.Name = "colType";
            // 
            // colCaption
            // 
            this.colCaption.Caption = "节点名称";
            this.colCaption.FieldName = "FCaption";
            this.colCaption.MinWidth = 55;
            this.colCaption.Name = "colCaption";
            this.colCaption.UnboundType = DevExpress.XtraTreeList.Data.UnboundColumnType.String;
            this.colCaption.Visible = true;
            this.colCaption.VisibleIndex = 0;
            // 
            // colObject
            // 
            this.colObject.Caption = "节点数据";
            this.colObject.FieldName = "FObject";
            this.colObject.Name = "colObject";
            // 
            // imageSmall
            // 
            this.imageSmall.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("imageSmall.ImageStream")));
            // 
            // wpFinish
            // 
            this.wpFinish.Controls.Add(this.panFinish);
            this.wpFinish.Name = "wpFinish";
            this.wpFinish.Size = new System.Drawing.Size(623, 335);
            this.wpFinish.Text = "清理逻辑数据源成功";
            // 
            // panFinish
            // 
            this.panFinish.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.panFinish.Appearance.Options.UseBackColor = true;
            this.panFinish.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panFinish.Controls.Add(this.lblCColumnRelationCount);
            this.panFinish.Controls.Add(this.lblCTableRelationCount);
            this.panFinish.Controls.Add(this.lblCColumnCount);
            this.panFinish.Controls.Add(this.lblCTableCount);
            this.panFinish.Controls.Add(this.labelControl5);
            this.panFinish.Controls.Add(this.labelControl6);
            this.panFinish.Controls.Add(this.labelControl7);
            this.panFinish.Controls.Add(this.labelControl8);
            this.panFinish.Location = new System.Drawing.Point(157, 163);
            this.panFinish.Name = "panFinish";
            this.panFinish.Size = new System.Drawing.Size(265, 142);
            this.panFinish.TabIndex = 7;
            // 
            // lblCColumnRelationCount
            // 
            this.lblCColumnRelationCount.Location = new System.Drawing.Point(153, 104);
            this.lblCColumnRelationCount.Name = "lblCColumnRelationCount";
            this.lblCColumnRelationCount.Size = new System.Drawing.Size(45, 14);
            this.lblCColumnRelationCount.TabIndex = 7;
            this.lblCColumnRelationCount.Text = "100   条";
            // 
            // lblCTableRelationCount
            // 
            this.lblCTableRelationCount.Location = new System.Drawing.Point(153, 76);
            this.lblCTableRelationCount.Name = "lblCTableRelationCount";
            this.lblCTableRelationCount.Size = new System.Drawing.Size(45, 14);
            this.lblCTableRelationCount.TabIndex = 6;
            this.lblCTableRelationCount.Text = "100   条";
            // 
            // lblCColumnCount
            // 
            this.lblCColumnCount.Location = new System.Drawing.Point(153, 48);
            this.lblCColumnCount.Name = "lblCColumnCount";
            this.lblCColumnCount.Size = new System.Drawing.Size(45, 14);
            this.lblCColumnCount.TabIndex = 5;
            this.lblCColumnCount.Text = "100   条";
            // 
            // lblCTableCount
            // 
            this.lblCTableCount.Location = new System.Drawing.Point(153, 20);
            this.lblCTableCount.Name = "lblCTableCount";
            this.lblCTableCount.Size = new System.Drawing.Size(45, 14);
            this.lblCTableCount.TabIndex = 4;
            this.lblCTableCount.Text = "100   条";
            // 
            // labelControl5
            // 
            this.labelControl5.Location = new System.Drawing.Point(19, 20);
            this.labelControl5.Name = "labelControl5";
            this.labelControl5.Size = new System.Drawing.Size(96, 14);
            this.labelControl5.TabIndex = 0;
            this.labelControl5.Text = "清理逻辑表总数：";
            // 
            // labelControl6
            // 
            this.labelControl6.Location = new System.Drawing.Point(19, 104);
            this.labelControl6.Name = "labelControl6";
            this.labelControl6.Size = new System.Drawing.Size(120, 14);
            this.labelControl6.TabIndex = 3;
            this.labelControl6.Text = "清理逻辑列关系总数：";
            // 
            // labelControl7
            // 
            this.labelControl7.Location = new System.Drawing.Point(19, 48);
            this.labelControl7.Name = "labelControl7";
            this.labelControl7.Size = new System.Drawing.Size(96, 14);
            this.labelControl7.TabIndex = 1;
            this.labelControl7.Text = "清理逻辑列总数：";
            // 
            // labelControl8
            // 
            this.labelControl8.Location = new System.Drawing.Point(19, 76);
            this.labelControl8.Name = "labelControl8";
            this.labelControl8.Size = new System.Drawing.Size(120, 14);
            this.labelControl8.TabIndex = 2;
            this.labelControl8.Text = "清理逻辑表关系总数：";
            // 
            // wpClean
            // 
            this.wpClean.Controls.Add(this.clbcError);
            this.wpClean.Name = "wpClean";
            this.wpClean.Size = new System.Drawing.Size(623, 335);
            this.wpClean.Text = "未能被重组，即将被清理的数据";
            // 
            // clbcError
            // 
            this.clbcError.Location = new System.Drawing.Point(13, 14);
            this.clbcError.Name = "clbcError";
            this.clbcError.Size = new System.Drawing.Size(598, 306);
            this.clbcError.TabIndex = 0;
            // 
            // LogicalCleanForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(683, 497);
            this.Controls.Add(this.wizardControl);
            this.Name = "LogicalCleanForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "逻辑数据源清理向导";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.LogicalCleanFormFormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.wizardControl)).EndInit();
            this.wizardControl.ResumeLayout(false);
            this.wpStatistics.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panRead)).EndInit();
            this.panRead.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureEdit1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panStatistics)).EndInit();
            this.panStatistics.ResumeLayout(false);
            this.panStatistics.PerformLayout();
            this.wpRecombination.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.treeList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageSmall)).EndInit();
            this.wpFinish.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panFinish)).EndInit();
            this.panFinish.ResumeLayout(false);
            this.panFinish.PerformLayout();
            this.wpClean.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.clbcError)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        #endregion
    }
}

/*
 * A three-page wizard that finds rows in the report-template tables whose parent keys match no
 * row, then removes the rows the user picks. OnLoad starts a worker thread that loads eight tables
 * and views into SmartSource objects and copies their rows into hashtable lists, and
 * RefreshStatistics then shows the counts. Next on the first page runs CheckRecords on a worker
 * thread, which fills the no* lists and the checked list box. Next on the second page passes the
 * checked records to DeleteRecord, and RefreshFinishInfo then shows the per-table counters from
 * the delete array. Every worker posts its UI updates through BeginInvoke, and Next stays blocked
 * while the shared loading panel is visible.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Furious.Common;
using Furious.Data;
using Selvirio.Business;
using Selvirio.UI.Properties;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraWizard;
using DevExpress.XtraEditors;
using System.Data;
using System.Drawing;

namespace Selvirio.UI
{
    /// <summary>
    /// 公共报表模板清理向导
    /// </summary>
    public class CommReportCleanForm : SelvirioForm
    {
        /// <summary>
        /// Created on first use by CommHelper and then kept for the life of the form.
        /// </summary>
        private IHelper commHelper;
        private Thread currentThread;
        /// <summary>
        /// Rows are converted to records and schema-entry display names are built through this
        /// property, so every caller shares one Helper instance.
        /// </summary>
        public IHelper CommHelper
        {
            get
            {
                return commHelper ?? (commHelper = new Helper());
            }
        }

        /// <summary>
        /// The loading panel is shown when a background step starts and hidden only by that step's
        /// Refresh method. This makes Next a no-op until the step has finished, and for good if the
        /// step failed.
        /// </summary>
        private bool CanNext
        {
            get
            {
                return !panRead.Visible;
            }
        }
        public CommReportCleanForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Builds a new wizard and shows it modally, so the call returns only after the form
        /// closes.
        /// </summary>
        public static void CleanCleanInvalidDate()
        {
            CommReportCleanForm form = new CommReportCleanForm();
            form.ShowDialog();
        }

        #region 公共方法
        /// <summary>
        /// The loading panel must be placed before the read thread starts, so CanNext is false
        /// until RefreshStatistics hides the panel again.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            imageSmall.AddImage(Resources.Common_FunctionalNode, "Catalog");
            imageSmall.AddImage(Resources.Simg_Table, "Table");
            imageSmall.AddImage(Resources.Simg_Folder_Link, "TableLink");
            imageSmall.AddImage(Resources.Simg_Table_Setting, "TableSetting");
            imageSmall.AddImage(Resources.Simg_Column, "Column");
            imageSmall.AddImage(Resources.Simg_FilterColumn, "FilterColumn");
            imageSmall.AddImage(Resources.Simg_Field, "Field");
            ShowPanRead(wpInitialize);
            panStatistics.Visible = panStatistics.Enabled = false;
            ReadAllReportInfos();
        }

        /// <summary>
        /// Sets the query, the database, a 2,000,000-record load limit, the table name (also used
        /// as the key) and one primary column whose alias, caption and name all come from the
        /// trimmed primaryName. It then builds the schema and loads the rows, so CurrentTable holds
        /// data when the call returns.
        /// </summary>
        protected void InitializationSmartSource(SmartSource source, string sqlScript, string tableName, string primaryName)
        {
            source.SourceScript = new SqlScript(sqlScript, "", "");
            source.DbAccess = DbSelvirio;
            source.LimitLoadRecords = 2000000;
            source.TableName = source.Key = tableName;
            SmartColumn column = new SmartColumn();
            column.FieldAlias = column.FieldCaption = column.FieldName = primaryName.Trim();
            source.Columns.Add(column);
            source.PrimaryColumns.Add(column);
            source.InitializationSchema();
            source.ReloadRecords();
        }

        #endregion 公共方法

        #region 开始，准备

        #region 事件

        /// <summary>
        /// Any exception blocks the page change, because the catch sets Handled. An exception with
        /// an empty message works as a silent veto: nothing is shown and the wizard stays on the
        /// current page.
        /// </summary>
        private void XtraWizardNextClick(object sender, WizardCommandButtonClickEventArgs e)
        {
            try
            {
                // When the loading panel is still visible, the empty message means no message box
                // appears.
                if (!CanNext)
                {
                    throw new Exception(string.Empty);
                }
                // Only the first and second pages start work here; Next from any other page moves
                // on without extra steps.
                if (e.Page == wpInitialize)
                {
                    GotoCheckErrorData();
                }
                else if (e.Page == wpClean)
                {
                    GotoCleanErrorData();
                }
            }
            catch (Exception exception)
            {
                // Handled = true keeps the wizard on the current page.
                e.Handled = true;
                if (exception is EditorValueException)
                {
                    ((EditorValueException)exception).Editor.Focus();
                }

                // Blank messages, such as the CanNext veto, are skipped so no empty dialog
                // appears.
                if (exception.Message.Trim().Length > 0)
                {
                    LtMessageBox.MessageExclamation(exception.Message);
                }
            }
        }

        /// <summary>
        /// Stops the last worker before the form closes.
        /// </summary>
        private void LogicalCleanFormFormClosing(object sender, FormClosingEventArgs e)
        {
            if (currentThread != null)
            {
                // ThreadState is compared by equality, so a worker in any other state, such as
                // WaitSleepJoin, is not matched and keeps running.
                if (currentThread.ThreadState == ThreadState.Running || currentThread.ThreadState == ThreadState.Background)
                {
                    currentThread.Abort();
                }
            }
            // Waits half a second on every close, whether or not a thread was aborted.
            Thread.Sleep(500);
        }
        #endregion 事件

        #region 从源数据库读取数据

        /// <summary>
        /// One source per table or view, loaded by ReadAllReportInfos. DeleteRecord later marks
        /// rows deleted in the CurrentTable of four of them.
        /// </summary>
        SmartSource reportSource = new SmartSource();
        SmartSource reportFolderSource = new SmartSource();
        SmartSource reportSchemaSource = new SmartSource();
        SmartSource reportSchemaEntrySource = new SmartSource();
        SmartSource reportSchemaMappingSource = new SmartSource();
        SmartSource reportSchemaMappingEntrySource = new SmartSource();
        SmartSource metadataColumnSource = new SmartSource();
        SmartSource functionalSource = new SmartSource();

        /// <summary>
        /// Deletion counters shown by RefreshFinishInfo. By its label order they are: 0 reports, 1
        /// folders, 2 schemas, 3 schema entries, 4 mappings, 5 mapping entries. DeleteRecord
        /// increments indexes 0, 3, 4 and 5.
        /// </summary>
        readonly int[] delete = new int[6];
        /// <summary>
        /// Hashtable copies of each source's rows. CheckRecords removes orphaned entries from some
        /// of these lists so that later checks, which use them as parents, see only rows that
        /// passed earlier checks.
        /// </summary>
        List<IgnoreCaseHashtable> reportRecords = new List<IgnoreCaseHashtable>();
        List<IgnoreCaseHashtable> reportFolderRecords = new List<IgnoreCaseHashtable>();
        List<IgnoreCaseHashtable> reportSchemaRecords = new List<IgnoreCaseHashtable>();
        List<IgnoreCaseHashtable> reportSchemaEntryRecords = new List<IgnoreCaseHashtable>();
        List<IgnoreCaseHashtable> reportSchemaMappingRecords = new List<IgnoreCaseHashtable>();
        List<IgnoreCaseHashtable> reportSchemaMappingEntryRecords = new List<IgnoreCaseHashtable>();
        List<IgnoreCaseHashtable> metadataColumnRecords = new List<IgnoreCaseHashtable>();
        List<IgnoreCaseHashtable> functionalRecords = new List<IgnoreCaseHashtable>();

        /// <summary>
        /// Runs on a worker thread. The report query leaves out the FBytes column and returns
        /// FBytesLength = DATALENGTH(FBytes), which SQL Server gives as NULL when FBytes is NULL;
        /// CheckRecords relies on that value.
        /// </summary>
        public void ReadAllReportInfos()
        {
            currentThread = new Thread(
                        () =>
                        {
                            try
                            {
                                InitializationSmartSource(
                                    reportSource,
                                    "SELECT FRowID,FFolderID,FOwnerID,FNumber,FName,FBytesLength=DATALENGTH(FBytes) FROM T_ReportTemplate",
                                    "T_ReportTemplate",
                                    "FRowID");
                                InitializationSmartSource(
                                    reportFolderSource,
                                    "SELECT * FROM T_ReportTemplate_Folder ORDER BY FOrder",
                                    "T_ReportTemplate_Folder",
                                    "FRowID");
                                InitializationSmartSource(
                                    reportSchemaSource,
                                    "SELECT * FROM T_ReportTemplate_Schema",
                                    "T_ReportTemplate_Schema",
                                    "FRowID");
                                InitializationSmartSource(
                                    reportSchemaEntrySource,
                                    "SELECT * FROM T_ReportTemplate_SchemaEntry ORDER BY FOrder",
                                    "T_ReportTemplate_SchemaEntry",
                                    "FRowID");
                                InitializationSmartSource(
                                    reportSchemaMappingSource,
                                    "SELECT * FROM T_ReportTemplate_SchemaMapping",
                                    "T_ReportTemplate_SchemaMapping",
                                    "FRowID");
                                InitializationSmartSource(
                                    reportSchemaMappingEntrySource,
                                    "SELECT * FROM T_ReportTemplate_SchemaMappingEntry",
                                    "T_ReportTemplate_SchemaMappingEntry",
                                    "FRowID");
                                InitializationSmartSource(
                                    metadataColumnSource,
                                    "SELECT * FROM V_MetadataColumn",
                                    "V_MetadataColumn",
                                    "FRowID");
                                InitializationSmartSource(
                                    functionalSource,
                                    "SELECT * FROM T_Functional",
                                    "T_Functional",
                                    "FRowID");
                                // Copying starts only after all eight sources have loaded, so an
                                // exception in any load leaves every list empty.
                                reportRecords.AddRange(DataTableToRecords(reportSource.CurrentTable));
                                reportFolderRecords.AddRange(DataTableToRecords(reportFolderSource.CurrentTable));
                                reportSchemaRecords.AddRange(DataTableToRecords(reportSchemaSource.CurrentTable));
                                reportSchemaEntryRecords.AddRange(DataTableToRecords(reportSchemaEntrySource.CurrentTable));
                                reportSchemaMappingRecords.AddRange(DataTableToRecords(reportSchemaMappingSource.CurrentTable));
                                reportSchemaMappingEntryRecords.AddRange(DataTableToRecords(reportSchemaMappingEntrySource.CurrentTable));
                                metadataColumnRecords.AddRange(DataTableToRecords(metadataColumnSource.CurrentTable));
                                functionalRecords.AddRange(DataTableToRecords(functionalSource.CurrentTable));
                                // RefreshStatistics touches controls, so it is posted to the UI
                                // thread. If an error occurs it is never posted, and the loading
                                // panel keeps Next blocked.
                                BeginInvoke((ThreadStart)RefreshStatistics);
                            }
                            catch (Exception exception)
                            {
                                // Logging is also posted to the UI thread.
                                BeginInvoke((ThreadStart)(() => Logger.Error(exception)));
                            }
                        });
            currentThread.Start();
        }

        /// <summary>
        /// Runs on the UI thread after the read. Hiding panRead is what enables Next. For a 623×334
        /// page and the 235×209 statistics panel, the panel is centred at (194, 62).
        /// </summary>
        public void RefreshStatistics()
        {
            panRead.Visible = panRead.Enabled = false;
            panStatistics.Visible = panStatistics.Enabled = true;
            panStatistics.Location = new Point((wpInitialize.Width - panStatistics.Width) / 2, (wpInitialize.Height - panStatistics.Height) / 2);
            // The sources are assigned non-null at construction, so each label in practice shows
            // the count of the matching record list.
            lblReportCount.Text = (reportSource == null ? 0 : reportRecords.Count).ToString();
            lblReportFolderCount.Text = (reportFolderSource == null ? 0 : reportFolderRecords.Count).ToString();
            lblReportSchemaCount.Text = (reportSchemaSource == null ? 0 : reportSchemaRecords.Count).ToString();
            lblReportSchemaEntryCount.Text = (reportSchemaEntrySource == null ? 0 : reportSchemaEntryRecords.Count).ToString();
            lblReportSchemaMappingCount.Text = (reportSchemaMappingSource == null ? 0 : reportSchemaMappingRecords.Count).ToString();
            lblReportSchemaMappingEntryCount.Text = (reportSchemaMappingEntrySource == null ? 0 : reportSchemaMappingEntryRecords.Count).ToString();
            lblMetedataColumnCount.Text = (metadataColumnSource == null ? 0 : metadataColumnRecords.Count).ToString();
            lblFunctionalCount.Text = (functionalSource == null ? 0 : functionalRecords.Count).ToString();
        }
        #endregion 从源数据库读取数据

        #endregion 开始，准备
        #region 库表列数据处理

        #region 检查数据的错误
        /// <summary>
        /// Moves the loading panel to the clean page and hides and empties the list before the
        /// worker starts, so a repeated visit shows only the new results.
        /// </summary>
        void GotoCheckErrorData()
        {
            ShowPanRead(wpClean);
            clbcError.Visible = clbcError.Enabled = false;
            clbcError.Items.Clear();
            currentThread = new Thread(
                        () =>
                        {
                            try
                            {
                                CheckRecords();
                                // BeginInvoke calls from one thread run in order, so every list
                                // item posted by CheckRecords is added before RefreshCleanInfo
                                // reveals the list.
                                BeginInvoke((ThreadStart)RefreshCleanInfo);
                            }
                            catch (Exception exception)
                            {
                                // Unlike the other workers, this one logs directly on the worker
                                // thread; on failure panRead stays up and Next stays blocked.
                                Logger.Error(exception);
                            }
                        });
            currentThread.Start();
        }
        /// <summary>
        /// Centres the list on the page. With 623×334 and 598×306 that gives (12, 14).
        /// </summary>
        public void RefreshCleanInfo()
        {
            panRead.Visible = panRead.Enabled = false;
            clbcError.Visible = clbcError.Enabled = true;
            clbcError.Location = new Point((wpClean.Width - clbcError.Width) / 2, (wpClean.Height - clbcError.Height) / 2);
        }
        #endregion 检查数据的错误

        #region 清理数据的错误
        /// <summary>
        /// The checked items are read here on the UI thread, because the worker must not touch
        /// clbcError.
        /// </summary>
        void GotoCleanErrorData()
        {
            ShowPanRead(wpFinish);
            panFinish.Visible = panFinish.Enabled = false;

            List<IgnoreCaseHashtable> cleanRecords = new List<IgnoreCaseHashtable>();
            foreach (object item in clbcError.CheckedItems)
            {
                // Each list item's Value is the ImageComboBoxItem built in ThreadEnumRecords, and
                // that item's Value is the original record.
                IgnoreCaseHashtable record = ((ImageComboBoxItem)((ListBoxItem)item).Value).Value as IgnoreCaseHashtable;
                cleanRecords.Add(record);
            }

            currentThread = new Thread(
                        () =>
                        {
                            try
                            {
                                // Records are handled one at a time in list order; each call
                                // updates the delete counters.
                                foreach (IgnoreCaseHashtable record in cleanRecords)
                                {
                                    DeleteRecord(record);
                                }

                                // The finish page is revealed only after every checked record has
                                // been processed.
                                BeginInvoke((ThreadStart)RefreshFinishInfo);
                            }
                            catch (Exception exception)
                            {
                                BeginInvoke((ThreadStart)(() => Logger.Error(exception)));
                            }
                        });
            currentThread.Start();
        }
        /// <summary>
        /// Centres the finish panel (277×169 on a 623×334 page gives (173, 82)) and copies the
        /// delete counters into the labels.
        /// </summary>
        public void RefreshFinishInfo()
        {
            panRead.Visible = panRead.Enabled = false;
            panFinish.Visible = panFinish.Enabled = true;
            panFinish.Location = new Point((wpFinish.Width - panFinish.Width) / 2, (wpFinish.Height - panFinish.Height) / 2);
            lblCReportCount.Text = delete[0].ToString();
            lblCReportFolderCount.Text = delete[1].ToString();
            lblCReportSchemaCount.Text = delete[2].ToString();
            lblCReportSchemaEntryCount.Text = delete[3].ToString();
            lblCReportSchemaMappingCount.Text = delete[4].ToString();
            lblCReportSchemaMappingEntryCount.Text = delete[5].ToString();
        }
        #endregion 清理数据的错误

        /// <summary>
        /// Each block is a nested loop that marks a child as an orphan when object.Equals finds no
        /// parent FRowID matching its key. Two DBNull values count as equal, but values of
        /// different boxed types never do. Pruning a list before the next pass lets each orphan be
        /// listed only once. For example, a mapping entry with both a missing FMappingID and a
        /// missing FSchemaEntryID lands only in noMappingEntrys, because it is removed before the
        /// schema-entry pass.
        /// </summary>
        private void CheckRecords()
        {
            bool hasRecord;

            #region 查询关联数据并查找它们

            #region 报表的文件夹
            foreach (IgnoreCaseHashtable reportRecord in reportRecords)
            {
                hasRecord = false;
                foreach (IgnoreCaseHashtable reportFolderRecord in reportFolderRecords)
                {
                    if (Equals(reportRecord["FFolderID"], reportFolderRecord["FRowID"]))
                    {
                        hasRecord = true;
                        break;
                    }
                }
                if (!hasRecord)
                {
                    noFolderReports.Add(reportRecord);
                }
            }
            RemoveRecords(reportFolderRecords, noFolderReports);
            #endregion 报表的文件夹

            #region 报表有长度
            foreach (IgnoreCaseHashtable reportRecord in reportRecords)
            {
                // A report counts as having no content when FBytesLength is missing or DBNull,
                // which the DATALENGTH query returns for a NULL FBytes.
                if (reportRecord["FBytesLength"] == null ||
                    reportRecord["FBytesLength"] == DBNull.Value)
                {
                    noLengthReports.Add(reportRecord);
                    continue;
                }
            }
            #endregion 报表有长度

            #region 模板概要表体
            foreach (IgnoreCaseHashtable reportSchemaEntry in reportSchemaEntryRecords)
            {
                hasRecord = false;
                foreach (IgnoreCaseHashtable reportSchema in reportSchemaRecords)
                {
                    if (Equals(reportSchemaEntry["FSchemaID"], reportSchema["FRowID"]))
                    {
                        hasRecord = true;
                        break;
                    }
                }
                if (!hasRecord)
                {
                    noSchemaEntrys.Add(reportSchemaEntry);
                }
            }
            // Orphaned schema entries are removed here so that the mapping-entry check against
            // schema entries cannot match them.
            RemoveRecords(reportSchemaEntryRecords, noSchemaEntrys);
            #endregion 模板概要表体

            #region 模板字段映射--功能点数据
            foreach (IgnoreCaseHashtable reportSchemaMapping in reportSchemaMappingRecords)
            {
                hasRecord = false;
                foreach (IgnoreCaseHashtable functional in functionalRecords)
                {
                    if (Equals(reportSchemaMapping["FFunctionalID"], functional["FRowID"]))
                    {
                        hasRecord = true;
                        break;
                    }
                }
                if (!hasRecord)
                {
                    noFunctionalMapping.Add(reportSchemaMapping);
                }
            }
            // Mappings without a functional row are dropped first, so the schema pass and the
            // mapping-entry pass treat them as absent.
            RemoveRecords(reportSchemaMappingRecords, noFunctionalMapping);
            #endregion 模板字段映射--功能点数据

            #region 模板字段映射--模板概要数据
            foreach (IgnoreCaseHashtable reportSchemaMapping in reportSchemaMappingRecords)
            {
                hasRecord = false;
                foreach (IgnoreCaseHashtable reportSchema in reportSchemaRecords)
                {
                    if (Equals(reportSchemaMapping["FSchemaID"], reportSchema["FRowID"]))
                    {
                        hasRecord = true;
                        break;
                    }
                }
                if (!hasRecord)
                {
                    noSchemaMapping.Add(reportSchemaMapping);
                }
            }
            // After this removal, reportSchemaMappingRecords holds only mappings that have both a
            // functional row and a schema row. The FMappingID check on entries uses this list.
            RemoveRecords(reportSchemaMappingRecords, noSchemaMapping);
            #endregion 模板字段映射--模板概要数据

            #region 模板字段映射表体--字段映射表头数据
            foreach (IgnoreCaseHashtable reportSchemaMappingEntry in reportSchemaMappingEntryRecords)
            {
                hasRecord = false;
                foreach (IgnoreCaseHashtable reportSchemaMapping in reportSchemaMappingRecords)
                {
                    if (Equals(reportSchemaMappingEntry["FMappingID"], reportSchemaMapping["FRowID"]))
                    {
                        hasRecord = true;
                        break;
                    }
                }
                if (!hasRecord)
                {
                    noMappingEntrys.Add(reportSchemaMappingEntry);
                }
            }
            // The later checks on entries run only on entries whose mapping survived.
            RemoveRecords(reportSchemaMappingEntryRecords, noMappingEntrys);
            #endregion 模板字段映射表体--字段映射表头数据

            #region 模板字段映射表体--模板概要表体数据
            foreach (IgnoreCaseHashtable reportSchemaMappingEntry in reportSchemaMappingEntryRecords)
            {
                hasRecord = false;
                foreach (IgnoreCaseHashtable reportSchemaEntry in reportSchemaEntryRecords)
                {
                    if (Equals(reportSchemaMappingEntry["FSchemaEntryID"], reportSchemaEntry["FRowID"]))
                    {
                        hasRecord = true;
                        break;
                    }
                }
                if (!hasRecord)
                {
                    noSchemaMappingEntrys.Add(reportSchemaMappingEntry);
                }
            }
            RemoveRecords(reportSchemaMappingEntryRecords, noSchemaMappingEntrys);
            #endregion 模板字段映射表体--模板概要表体数据

            #region 模板字段映射表体--资料库映射数据
            foreach (IgnoreCaseHashtable reportSchemaMappingEntry in reportSchemaMappingEntryRecords)
            {
                hasRecord = false;
                foreach (IgnoreCaseHashtable metadataColumn in metadataColumnRecords)
                {
                    if (Equals(reportSchemaMappingEntry["FLinkColumnID"], metadataColumn["FRowID"]))
                    {
                        hasRecord = true;
                        break;
                    }
                }
                if (!hasRecord)
                {
                    noColumnMappingEntrys.Add(reportSchemaMappingEntry);
                }
            }
            RemoveRecords(reportSchemaMappingEntryRecords, noColumnMappingEntrys);
            #endregion 模板字段映射表体--资料库映射数据

            #endregion 查询关联数据并查找它们
            // Each group is added with its own resource format string. Reports with no bytes are
            // added unchecked (false); every other group is added checked, so by default it will
            // be deleted on Next.
            ThreadEnumRecords(
                noFolderReports,
                Resources.CommReportCleanForm_NoFolderReports,
                "FName",
                null,
                true);
            ThreadEnumRecords(
                noLengthReports,
                Resources.CommReportCleanForm_NoLengthReports,
                "FName",
                null,
                false);
            ThreadEnumRecords(
                noSchemaEntrys,
                Resources.CommReportCleanForm_NoSchemaEntrys,
                string.Empty,
                delegate(IgnoreCaseHashtable record)
                {
                    // Schema entries have no column passed in, so their display text comes from
                    // CommHelper.GetLocalName.
                    return CommHelper.GetLocalName(record);
                },
                true);
            ThreadEnumRecords(
                noFunctionalMapping,
                Resources.CommReportCleanForm_NoFunctionalMapping,
                "FRowID",
                null,
                true);
            ThreadEnumRecords(
                noSchemaMapping,
                Resources.CommReportCleanForm_NoSchemaMapping,
                "FRowID",
                null,
                true);
            ThreadEnumRecords(
                noMappingEntrys,
                Resources.CommReportCleanForm_NoMappingEntrys,
                "FRowID",
                null,
                true);
            ThreadEnumRecords(
                noSchemaMappingEntrys,
                Resources.CommReportCleanForm_NoSchemaMappingEntrys,
                "FRowID",
                null,
                true);
            ThreadEnumRecords(
                noColumnMappingEntrys,
                Resources.CommReportCleanForm_NoColumnMappingEntrys,
                "FRowID",
                null,
                true);
        }

        /// <summary>
        /// Runs on the worker thread. The display text is built here and only the Add is posted to
        /// the UI thread. Null entries are skipped.
        /// </summary>
        private void ThreadEnumRecords(List<IgnoreCaseHashtable> records, string formatString, string property, RepalceString replace, bool check)
        {
            foreach (IgnoreCaseHashtable record in records)
            {
                if (record != null)
                {
                    // Each iteration gets its own local, so every posted lambda adds its own
                    // record and not the last one from the loop.
                    IgnoreCaseHashtable recordTemp = record;
                    // If property is empty and replace is set, the text comes from
                    // replace(record). If property is empty and replace is null, the text is
                    // empty. Otherwise it is record[property].ToString(); for example, property
                    // "FName" gives that report's name inside formatString.
                    string display = string.IsNullOrEmpty(property) && replace != null ? replace(record) : string.IsNullOrEmpty(property) ? string.Empty : recordTemp[property].ToString();
                    BeginInvoke((ThreadStart)(() =>
                                              clbcError.Items.Add(new ImageComboBoxItem(string.Format(formatString, display), recordTemp), check)));
                }
            }
        }

        /// <summary>
        /// Finds which orphan group the record came from by list membership and deletes the
        /// matching row from that group's table. Because the branches are an else-if chain, a
        /// record present in two groups of the same table is handled once.
        /// </summary>
        private void DeleteRecord(IgnoreCaseHashtable record)
        {
            #region 查询关联数据并删除
            if (noFolderReports.Contains(record) ||
                noLengthReports.Contains(record))
            {
                // The key is placed in quotes in a DataTable.Select filter; for example, FRowID 42
                // gives "FRowID = '42'". Only the first matching row is marked deleted, and a
                // record with no matching row adds nothing to the counters.
                DataRow[] deleteRows = reportSource.CurrentTable.Select(string.Format("FRowID = '{0}'", record["FRowID"]));
                if (deleteRows.Length > 0)
                {
                    deleteRows[0].Delete();
                    delete[0]++;
                }
            }
            else if (noSchemaEntrys.Contains(record))
            {
                DataRow[] deleteRows = reportSchemaEntrySource.CurrentTable.Select(string.Format("FRowID = '{0}'", record["FRowID"]));
                if (deleteRows.Length > 0)
                {
                    deleteRows[0].Delete();
                    delete[3]++;
                }
            }
            else if (noFunctionalMapping.Contains(record) ||
                     noSchemaMapping.Contains(record))
            {
                DataRow[] deleteRows = reportSchemaMappingSource.CurrentTable.Select(string.Format("FRowID = '{0}'", record["FRowID"]));
                if (deleteRows.Length > 0)
                {
                    deleteRows[0].Delete();
                    delete[4]++;
                }
            }
            else if (noMappingEntrys.Contains(record) ||
                     noSchemaMappingEntrys.Contains(record) ||
                     noColumnMappingEntrys.Contains(record))
            {
                DataRow[] deleteRows = reportSchemaMappingEntrySource.CurrentTable.Select(string.Format("FRowID = '{0}'", record["FRowID"]));
                if (deleteRows.Length > 0)
                {
                    deleteRows[0].Delete();
                    delete[5]++;
                }
            }
            #endregion 查询关联数据并删除
            // AcceptChanges is called on these six sources after every record; the metadata and
            // functional sources are never changed.
            reportSource.AcceptChanges();
            reportFolderSource.AcceptChanges();
            reportSchemaSource.AcceptChanges();
            reportSchemaEntrySource.AcceptChanges();
            reportSchemaMappingSource.AcceptChanges();
            reportSchemaMappingEntrySource.AcceptChanges();
        }
        #endregion 库表列数据处理

        #region 工具方法
        /// <summary>
        /// panRead is a single panel that is moved to the given page, centred, and shown; showing
        /// it makes CanNext false. On a 623×334 page the 200×113 panel sits at (211, 110).
        /// </summary>
        private void ShowPanRead(Control parentControl)
        {
            if (panRead.Parent != null)
            {
                panRead.Parent.Controls.Remove(panRead);
            }
            parentControl.Controls.Add(panRead);
            panRead.Location = new Point((parentControl.Width - panRead.Width) / 2, (parentControl.Height - panRead.Height) / 2);
            panRead.Visible = panRead.Enabled = true;
        }

        /// <summary>
        /// Produces one record per row, in row order, so the FOrder sorting from the queries is
        /// kept.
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
        /// Returns the first record whose property equals value by object.Equals, or null when the
        /// list is null, empty or has no match.
        /// </summary>
        private IgnoreCaseHashtable FindRecord(List<IgnoreCaseHashtable> records, string property, object value)
        {
            if (records == null ||
                records.Count <= 0)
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
        /// Like FindRecord, but it collects every match and returns an empty list instead of null.
        /// </summary>
        private List<IgnoreCaseHashtable> FindRecords(List<IgnoreCaseHashtable> records, string property, object value)
        {
            List<IgnoreCaseHashtable> findRecords = new List<IgnoreCaseHashtable>();
            if (records == null ||
                records.Count <= 0)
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
        /// List.Remove deletes only the first matching occurrence.
        /// </summary>
        private void RemoveRecord(List<IgnoreCaseHashtable> records, IgnoreCaseHashtable removeRecord)
        {
            if (records.Contains(removeRecord))
            {
                records.Remove(removeRecord);
            }
        }
        /// <summary>
        /// Each entry in removeRecords removes at most one occurrence from records.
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

        #region UI
        /// <summary>
        /// Builds display text for records that are listed without a column name.
        /// </summary>
        private delegate string RepalceString(IgnoreCaseHashtable record);

        /// <summary>
        /// Orphan groups filled by CheckRecords on the worker thread. ThreadEnumRecords lists them,
        /// and DeleteRecord uses them to find which table a record belongs to. The field is
        /// readonly, but the lists' contents change.
        /// </summary>
        readonly List<IgnoreCaseHashtable>
            noFolderReports = new List<IgnoreCaseHashtable>(),
            noLengthReports = new List<IgnoreCaseHashtable>(),
            noSchemaEntrys = new List<IgnoreCaseHashtable>(),
            noFunctionalMapping = new List<IgnoreCaseHashtable>(),
            noSchemaMapping = new List<IgnoreCaseHashtable>(),
            noMappingEntrys = new List<IgnoreCaseHashtable>(),
            noSchemaMappingEntrys = new List<IgnoreCaseHashtable>(),
            noColumnMappingEntrys = new List<IgnoreCaseHashtable>();

        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Disposes the designer container (which owns imageSmall) before the base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. Pages are ordered initialize, clean, finish, and it hooks NextClick and
        /// FormClosing. The "100   条" label texts are placeholders that the Refresh methods
        /// overwrite.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CommReportCleanForm));
            this.wizardControl = new DevExpress.XtraWizard.WizardControl();
            this.wpInitialize = new DevExpress.XtraWizard.WelcomeWizardPage();
            this.panRead = new DevExpress.XtraEditors.PanelControl();
            this.pictureEdit1 = new DevExpress.XtraEditors.PictureEdit();
            this.panStatistics = new DevExpress.XtraEditors.PanelControl();
            this.lblFunctionalCount = new DevExpress.XtraEditors.LabelControl();
            this.lblFunctional = new DevExpress.XtraEditors.LabelControl();
            this.lblReportSchemaEntryCount = new DevExpress.XtraEditors.LabelControl();
            this.lblReportSchemaCount = new DevExpress.XtraEditors.LabelControl();
            this.lblReportSchema = new DevExpress.XtraEditors.LabelControl();
            this.lblReportSchemaEntry = new DevExpress.XtraEditors.LabelControl();
            this.button1 = new System.Windows.Forms.Button();
            this.lblMetedataColumnCount = new DevExpress.XtraEditors.LabelControl();
            this.lblMetedataColumn = new DevExpress.XtraEditors.LabelControl();
            this.lblReportSchemaMappingEntryCount = new DevExpress.XtraEditors.LabelControl();
            this.lblReportSchemaMappingCount = new DevExpress.XtraEditors.LabelControl();
            this.lblReportFolderCount = new DevExpress.XtraEditors.LabelControl();
            this.lblReportCount = new DevExpress.XtraEditors.LabelControl();
            this.lblReport = new DevExpress.XtraEditors.LabelControl();
            this.lblReportSchemaMappingEntry = new DevExpress.XtraEditors.LabelControl();
            this.lblReportFolder = new DevExpress.XtraEditors.LabelControl();
            this.lblReportSchemaMapping = new DevExpress.XtraEditors.LabelControl();
            this.wpFinish = new DevExpress.XtraWizard.CompletionWizardPage();
            this.panFinish = new DevExpress.XtraEditors.PanelControl();
            this.wpClean = new DevExpress.XtraWizard.WizardPage();
            this.clbcError = new DevExpress.XtraEditors.CheckedListBoxControl();
            this.imageSmall = new DevExpress.Utils.ImageCollection(this.components);
            this.lblCReportFolderCount = new DevExpress.XtraEditors.LabelControl();
            this.lblCReportCount = new DevExpress.XtraEditors.LabelControl();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
            this.lblCReportSchemaMappingEntryCount = new DevExpress.XtraEditors.LabelControl();
            this.lblCReportSchemaMappingCount = new DevExpress.XtraEditors.LabelControl();
            this.lblCReportSchemaEntryCount = new DevExpress.XtraEditors.LabelControl();
            this.lblCReportSchemaCount = new DevExpress.XtraEditors.LabelControl();
            this.labelControl9 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl10 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl11 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl12 = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.wizardControl)).BeginInit();
            this.wizardControl.SuspendLayout();
            this.wpInitialize.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panRead)).BeginInit();
            this.panRead.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panStatistics)).BeginInit();
            this.panStatistics.SuspendLayout();
            this.wpFinish.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panFinish)).BeginInit();
            this.panFinish.SuspendLayout();
            this.wpClean.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.clbcError)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageSmall)).BeginInit();
            this.SuspendLayout();
            // 
            // wizardControl
            // 
            this.wizardControl.Controls.Add(this.wpInitialize);
            this.wizardControl.Controls.Add(this.wpFinish);
            this.wizardControl.Controls.Add(this.wpClean);
            this.wizardControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wizardControl.Location = new System.Drawing.Point(0, 0);
            this.wizardControl.Name = "wizardControl";
            this.wizardControl.Pages.AddRange(new DevExpress.XtraWizard.BaseWizardPage[] {
            this.wpInitialize,
            this.wpClean,
            this.wpFinish});
            this.wizardControl.Size = new System.Drawing.Size(683, 497);
            this.wizardControl.Text = "清理公共报表模板中所有冗余数据";
            this.wizardControl.WizardStyle = DevExpress.XtraWizard.WizardStyle.WizardAero;
            this.wizardControl.NextClick += new DevExpress.XtraWizard.WizardCommandButtonClickEventHandler(this.XtraWizardNextClick);
            // 
            // wpInitialize
            // 
            this.wpInitialize.Controls.Add(this.panRead);
            this.wpInitialize.Controls.Add(this.panStatistics);
            this.wpInitialize.Name = "wpInitialize";
            this.wpInitialize.Size = new System.Drawing.Size(623, 334);
            this.wpInitialize.Text = "读取公共报表模板全部数据";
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
            this.pictureEdit1.EditValue = Resources.Loading;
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
            this.panStatistics.Controls.Add(this.lblFunctionalCount);
            this.panStatistics.Controls.Add(this.lblFunctional);
            this.panStatistics.Controls.Add(this.lblReportSchemaEntryCount);
            this.panStatistics.Controls.Add(this.lblReportSchemaCount);
            this.panStatistics.Controls.Add(this.lblReportSchema);
            this.panStatistics.Controls.Add(this.lblReportSchemaEntry);
            this.panStatistics.Controls.Add(this.button1);
            this.panStatistics.Controls.Add(this.lblMetedataColumnCount);
            this.panStatistics.Controls.Add(this.lblMetedataColumn);
            this.panStatistics.Controls.Add(this.lblReportSchemaMappingEntryCount);
            this.panStatistics.Controls.Add(this.lblReportSchemaMappingCount);
            this.panStatistics.Controls.Add(this.lblReportFolderCount);
            this.panStatistics.Controls.Add(this.lblReportCount);
            this.panStatistics.Controls.Add(this.lblReport);
            this.panStatistics.Controls.Add(this.lblReportSchemaMappingEntry);
            this.panStatistics.Controls.Add(this.lblReportFolder);
            this.panStatistics.Controls.Add(this.lblReportSchemaMapping);
            this.panStatistics.Location = new System.Drawing.Point(199, 3);
            this.panStatistics.Name = "panStatistics";
            this.panStatistics.Size = new System.Drawing.Size(235, 209);
            this.panStatistics.TabIndex = 4;
            // 
            // lblFunctionalCount
            // 
            this.lblFunctionalCount.Location = new System.Drawing.Point(171, 182);
            this.lblFunctionalCount.Name = "lblFunctionalCount";
            this.lblFunctionalCount.Size = new System.Drawing.Size(45, 14);
            this.lblFunctionalCount.TabIndex = 18;
            this.lblFunctionalCount.Text = "100   条";
            // 
            // lblFunctional
            // 
            this.lblFunctional.Location = new System.Drawing.Point(57, 182);
            this.lblFunctional.Name = "lblFunctional";
            this.lblFunctional.Size = new System.Drawing.Size(72, 14);
            this.lblFunctional.TabIndex = 17;
            this.lblFunctional.Text = "功能点总数：";
            // 
            // lblReportSchemaEntryCount
            // 
            this.lblReportSchemaEntryCount.Location = new System.Drawing.Point(133, 34);
            this.lblReportSchemaEntryCount.Name = "lblReportSchemaEntryCount";
            this.lblReportSchemaEntryCount.Size = new System.Drawing.Size(45, 14);
            this.lblReportSchemaEntryCount.TabIndex = 16;
            this.lblReportSchemaEntryCount.Text = "100   条";
            // 
            // lblReportSchemaCount
            // 
            this.lblReportSchemaCount.Location = new System.Drawing.Point(133, 10);
            this.lblReportSchemaCount.Name = "lblReportSchemaCount";
            this.lblReportSchemaCount.Size = new System.Drawing.Size(45, 14);
            this.lblReportSchemaCount.TabIndex = 15;
            this.lblReportSchemaCount.Text = "100   条";
            // 
            // lblReportSchema
            // 
            this.lblReportSchema.Location = new System.Drawing.Point(19, 10);
            this.lblReportSchema.Name = "lblReportSchema";
            this.lblReportSchema.Size = new System.Drawing.Size(84, 14);
            this.lblReportSchema.TabIndex = 13;
            this.lblReportSchema.Text = "模板概要总数：";
            // 
            // lblReportSchemaEntry
            // 
            this.lblReportSchemaEntry.Location = new System.Drawing.Point(19, 34);
            this.lblReportSchemaEntry.Name = "lblReportSchemaEntry";
            this.lblReportSchemaEntry.Size = new System.Drawing.Size(84, 14);
            this.lblReportSchemaEntry.TabIndex = 14;
            this.lblReportSchemaEntry.Text = "模板概要表体：";
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(16, 152);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(200, 1);
            this.button1.TabIndex = 12;
            this.button1.Text = "button1";
            this.button1.UseVisualStyleBackColor = true;
            // 
            // lblMetedataColumnCount
            // 
            this.lblMetedataColumnCount.Location = new System.Drawing.Point(171, 159);
            this.lblMetedataColumnCount.Name = "lblMetedataColumnCount";
            this.lblMetedataColumnCount.Size = new System.Drawing.Size(45, 14);
            this.lblMetedataColumnCount.TabIndex = 11;
            this.lblMetedataColumnCount.Text = "100   条";
            // 
            // lblMetedataColumn
            // 
            this.lblMetedataColumn.Location = new System.Drawing.Point(57, 159);
            this.lblMetedataColumn.Name = "lblMetedataColumn";
            this.lblMetedataColumn.Size = new System.Drawing.Size(72, 14);
            this.lblMetedataColumn.TabIndex = 9;
            this.lblMetedataColumn.Text = "视图列总数：";
            // 
            // lblReportSchemaMappingEntryCount
            // 
            this.lblReportSchemaMappingEntryCount.Location = new System.Drawing.Point(133, 130);
            this.lblReportSchemaMappingEntryCount.Name = "lblReportSchemaMappingEntryCount";
            this.lblReportSchemaMappingEntryCount.Size = new System.Drawing.Size(45, 14);
            this.lblReportSchemaMappingEntryCount.TabIndex = 7;
            this.lblReportSchemaMappingEntryCount.Text = "100   条";
            // 
            // lblReportSchemaMappingCount
            // 
            this.lblReportSchemaMappingCount.Location = new System.Drawing.Point(133, 106);
            this.lblReportSchemaMappingCount.Name = "lblReportSchemaMappingCount";
            this.lblReportSchemaMappingCount.Size = new System.Drawing.Size(45, 14);
            this.lblReportSchemaMappingCount.TabIndex = 6;
            this.lblReportSchemaMappingCount.Text = "100   条";
            // 
            // lblReportFolderCount
            // 
            this.lblReportFolderCount.Location = new System.Drawing.Point(133, 82);
            this.lblReportFolderCount.Name = "lblReportFolderCount";
            this.lblReportFolderCount.Size = new System.Drawing.Size(45, 14);
            this.lblReportFolderCount.TabIndex = 5;
            this.lblReportFolderCount.Text = "100   条";
            // 
            // lblReportCount
            // 
            this.lblReportCount.Location = new System.Drawing.Point(133, 58);
            this.lblReportCount.Name = "lblReportCount";
            this.lblReportCount.Size = new System.Drawing.Size(45, 14);
            this.lblReportCount.TabIndex = 4;
            this.lblReportCount.Text = "100   条";
            // 
            // lblReport
            // 
            this.lblReport.Location = new System.Drawing.Point(19, 58);
            this.lblReport.Name = "lblReport";
            this.lblReport.Size = new System.Drawing.Size(84, 14);
            this.lblReport.TabIndex = 0;
            this.lblReport.Text = "报表模版总数：";
            // 
            // lblReportSchemaMappingEntry
            // 
            this.lblReportSchemaMappingEntry.Location = new System.Drawing.Point(19, 130);
            this.lblReportSchemaMappingEntry.Name = "lblReportSchemaMappingEntry";
            this.lblReportSchemaMappingEntry.Size = new System.Drawing.Size(108, 14);
            this.lblReportSchemaMappingEntry.TabIndex = 3;
            this.lblReportSchemaMappingEntry.Text = "模板字段映射表体：";
            // 
            // lblReportFolder
            // 
            this.lblReportFolder.Location = new System.Drawing.Point(19, 82);
            this.lblReportFolder.Name = "lblReportFolder";
            this.lblReportFolder.Size = new System.Drawing.Size(96, 14);
            this.lblReportFolder.TabIndex = 1;
            this.lblReportFolder.Text = "模板文件夹总数：";
            // 
            // lblReportSchemaMapping
            // 
            this.lblReportSchemaMapping.Location = new System.Drawing.Point(19, 106);
            this.lblReportSchemaMapping.Name = "lblReportSchemaMapping";
            this.lblReportSchemaMapping.Size = new System.Drawing.Size(108, 14);
            this.lblReportSchemaMapping.TabIndex = 2;
            this.lblReportSchemaMapping.Text = "模板字段映射总数：";
            // 
            // wpFinish
            // 
            this.wpFinish.Controls.Add(this.panFinish);
            this.wpFinish.Name = "wpFinish";
            this.wpFinish.Size = new System.Drawing.Size(623, 334);
            this.wpFinish.Text = "清理逻辑数据源成功";
            // 
            // panFinish
            // 
            this.panFinish.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.panFinish.Appearance.Options.UseBackColor = true;
            this.panFinish.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panFinish.Controls.Add(this.lblCReportFolderCount);
            this.panFinish.Controls.Add(this.lblCReportCount);
            this.panFinish.Controls.Add(this.labelControl3);
            this.panFinish.Controls.Add(this.labelControl4);
            this.panFinish.Controls.Add(this.lblCReportSchemaMappingEntryCount);
            this.panFinish.Controls.Add(this.lblCReportSchemaMappingCount);
            this.panFinish.Controls.Add(this.lblCReportSchemaEntryCount);
            this.panFinish.Controls.Add(this.lblCReportSchemaCount);
            this.panFinish.Controls.Add(this.labelControl9);
            this.panFinish.Controls.Add(this.labelControl10);
            this.panFinish.Controls.Add(this.labelControl11);
            this.panFinish.Controls.Add(this.labelControl12);
            this.panFinish.Location = new System.Drawing.Point(162, 80);
            this.panFinish.Name = "panFinish";
            this.panFinish.Size = new System.Drawing.Size(277, 169);
            this.panFinish.TabIndex = 7;
            // 
            // wpClean
            // 
            this.wpClean.Controls.Add(this.clbcError);
            this.wpClean.Name = "wpClean";
            this.wpClean.Size = new System.Drawing.Size(623, 334);
            this.wpClean.Text = "检查出错误，即将被清理的数据";
            // 
            // clbcError
            // 
            this.clbcError.Location = new System.Drawing.Point(13, 14);
            this.clbcError.Name = "clbcError";
            this.clbcError.Size = new System.Drawing.Size(598, 306);
            this.clbcError.TabIndex = 0;
            // 
            // imageSmall
            // 
            this.imageSmall.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("imageSmall.ImageStream")));
            // 
            // lblCReportFolderCount
            // 
            this.lblCReportFolderCount.Location = new System.Drawing.Point(173, 85);
            this.lblCReportFolderCount.Name = "lblCReportFolderCount";
            this.lblCReportFolderCount.Size = new System.Drawing.Size(45, 14);
            this.lblCReportFolderCount.TabIndex = 28;
            this.lblCReportFolderCount.Text = "100   条";
            // 
            // lblCReportCount
            // 
            this.lblCReportCount.Location = new System.Drawing.Point(173, 61);
            this.lblCReportCount.Name = "lblCReportCount";
            this.lblCReportCount.Size = new System.Drawing.Size(45, 14);
            this.lblCReportCount.TabIndex = 27;
            this.lblCReportCount.Text = "100   条";
            // 
            // labelControl3
            // 
            this.labelControl3.Location = new System.Drawing.Point(30, 13);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new System.Drawing.Size(108, 14);
            this.labelControl3.TabIndex = 25;
            this.labelControl3.Text = "清理模板概要总数：";
            // 
            // labelControl4
            // 
            this.labelControl4.Location = new System.Drawing.Point(30, 37);
            this.labelControl4.Name = "labelControl4";
            this.labelControl4.Size = new System.Drawing.Size(108, 14);
            this.labelControl4.TabIndex = 26;
            this.labelControl4.Text = "清理模板概要表体：";
            // 
            // lblCReportSchemaMappingEntryCount
            // 
            this.lblCReportSchemaMappingEntryCount.Location = new System.Drawing.Point(173, 133);
            this.lblCReportSchemaMappingEntryCount.Name = "lblCReportSchemaMappingEntryCount";
            this.lblCReportSchemaMappingEntryCount.Size = new System.Drawing.Size(45, 14);
            this.lblCReportSchemaMappingEntryCount.TabIndex = 24;
            this.lblCReportSchemaMappingEntryCount.Text = "100   条";
            // 
            // lblCReportSchemaMappingCount
            // 
            this.lblCReportSchemaMappingCount.Location = new System.Drawing.Point(173, 109);
            this.lblCReportSchemaMappingCount.Name = "lblCReportSchemaMappingCount";
            this.lblCReportSchemaMappingCount.Size = new System.Drawing.Size(45, 14);
            this.lblCReportSchemaMappingCount.TabIndex = 23;
            this.lblCReportSchemaMappingCount.Text = "100   条";
            // 
            // lblCReportSchemaEntryCount
            // 
            this.lblCReportSchemaEntryCount.Location = new System.Drawing.Point(173, 37);
            this.lblCReportSchemaEntryCount.Name = "lblCReportSchemaEntryCount";
            this.lblCReportSchemaEntryCount.Size = new System.Drawing.Size(45, 14);
            this.lblCReportSchemaEntryCount.TabIndex = 22;
            this.lblCReportSchemaEntryCount.Text = "100   条";
            // 
            // lblCReportSchemaCount
            // 
            this.lblCReportSchemaCount.Location = new System.Drawing.Point(173, 13);
            this.lblCReportSchemaCount.Name = "lblCReportSchemaCount";
            this.lblCReportSchemaCount.Size = new System.Drawing.Size(45, 14);
            this.lblCReportSchemaCount.TabIndex = 21;
            this.lblCReportSchemaCount.Text = "100   条";
            // 
            // labelControl9
            // 
            this.labelControl9.Location = new System.Drawing.Point(30, 61);
            this.labelControl9.Name = "labelControl9";
            this.labelControl9.Size = new System.Drawing.Size(108, 14);
            this.labelControl9.TabIndex = 17;
            this.labelControl9.Text = "清理报表模版总数：";
            // 
            // labelControl10
            // 
            this.labelControl10.Location = new System.Drawing.Point(30, 133);
            this.labelControl10.Name = "labelControl10";
            this.labelControl10.Size = new System.Drawing.Size(132, 14);
            this.labelControl10.TabIndex = 20;
            this.labelControl10.Text = "清理模板字段映射表体：";
            // 
            // labelControl11
            // 
            this.labelControl11.Location = new System.Drawing.Point(30, 85);
            this.labelControl11.Name = "labelControl11";
            this.labelControl11.Size = new System.Drawing.Size(120, 14);
            this.labelControl11.TabIndex = 18;
            this.labelControl11.Text = "清理模板文件夹总数：";
            // 
            // labelControl12
            // 
            this.labelControl12.Location = new System.Drawing.Point(30, 109);
            this.labelControl12.Name = "labelControl12";
            this.labelControl12.Size = new System.Drawing.Size(132, 14);
            this.labelControl12.TabIndex = 19;
            this.labelControl12.Text = "清理模板字段映射总数：";
            // 
            // CommReportCleanForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(683, 497);
            this.Controls.Add(this.wizardControl);
            this.Name = "CommReportCleanForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "公共报表模板清理向导";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.LogicalCleanFormFormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.wizardControl)).EndInit();
            this.wizardControl.ResumeLayout(false);
            this.wpInitialize.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panRead)).EndInit();
            this.panRead.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureEdit1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panStatistics)).EndInit();
            this.panStatistics.ResumeLayout(false);
            this.panStatistics.PerformLayout();
            this.wpFinish.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panFinish)).EndInit();
            this.panFinish.ResumeLayout(false);
            this.panFinish.PerformLayout();
            this.wpClean.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.clbcError)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageSmall)).EndInit();
            this.ResumeLayout(false);

        }

        private WizardControl wizardControl;
        private WelcomeWizardPage wpInitialize;
        private CompletionWizardPage wpFinish;
        private WizardPage wpClean;
        private LabelControl lblReport;
        private LabelControl lblReportSchemaMapping;
        private LabelControl lblReportFolder;
        private PanelControl panStatistics;
        private LabelControl lblReportSchemaMappingEntry;
        private LabelControl lblReportSchemaMappingEntryCount;
        private LabelControl lblReportSchemaMappingCount;
        private LabelControl lblReportFolderCount;
        private LabelControl lblReportCount;
        /// <summary>
        /// Loading panel shared by all three pages; its Visible value is what CanNext checks.
        /// </summary>
        private PanelControl panRead;
        private PictureEdit pictureEdit1;
        /// <summary>
        /// Holds one item per orphan record, and each item's check state decides whether that
        /// record is deleted.
        /// </summary>
        private CheckedListBoxControl clbcError;
        private PanelControl panFinish;
        private LabelControl lblMetedataColumnCount;
        private LabelControl lblMetedataColumn;
        /// <summary>
        /// Its 200×1 size makes it draw as a thin horizontal line in the statistics panel.
        /// </summary>
        private System.Windows.Forms.Button button1;
        private ImageCollection imageSmall;
        private LabelControl lblReportSchemaEntryCount;
        private LabelControl lblReportSchemaCount;
        private LabelControl lblReportSchema;
        private LabelControl lblReportSchemaEntry;
        private LabelControl lblFunctionalCount;
        private LabelControl lblFunctional;
        private LabelControl lblCReportFolderCount;
        private LabelControl lblCReportCount;
        private LabelControl labelControl3;
        private LabelControl labelControl4;
        private LabelControl lblCReportSchemaMappingEntryCount;
        private LabelControl lblCReportSchemaMappingCount;
        private LabelControl lblCReportSchemaEntryCount;
        private LabelControl lblCReportSchemaCount;
        private LabelControl labelControl9;
        private LabelControl labelControl10;
        private LabelControl labelControl11;
        private LabelControl labelControl12;
        #endregion
    }
}

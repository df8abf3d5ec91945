/*
 * Every two minutes, starting at once, a timer runs two jobs in turn for the current domain. The
 * first copies labels from the label store into the ERP account table t_melnomex_barcode. The
 * second reads XML task settings, runs each task's SQL against the ERP account database on
 * thread-pool workers, and pushes the rows to the query-source store center in batches. Subclasses
 * supply the instance key, the account connection string and the function keys to sync. Start sets
 * isRunning and creates the timer, Stop clears isRunning, and the row, task and wait loops check
 * that flag so they exit early after Stop.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Text;
using System.Threading;
using System.Xml;
using log4net;
using LabelCloud.Business;
using LabelCloud.Business.AppPlugs;
using LabelCloud.Business.DataServices;
using Selvirio.Authentication;
using Selvirio.Business;
using Selvirio.Common;
using Selvirio.Data;
using Microsoft.Practices.Unity;

namespace Selvirio.LabelCloudApp.KingdeeCommon
{
    public abstract class QuerySourceBase : IQuerySource, IServiceAddin
    {
        /// <summary>
        /// Created by Start, first due immediately and then every two minutes; Stop disables it
        /// with Change(-1, -1).
        /// </summary>
        private Timer timer;
        /// <summary>
        /// 获取应用实例的唯一键值
        /// </summary>
        protected abstract string AppInstanceKey { get; }
        /// <summary>
        /// 获取金蝶帐套的连接字符串
        /// </summary>
        /// <returns></returns>
        protected abstract string GetAccConnectionString();
        /// <summary>
        /// 获取待自动收集条码的功能键码值。
        /// 这些功能的条码将会降到本地账套库中，用于入库单与采购单的关联。
        /// </summary>
        /// <returns></returns>
        protected abstract ICollection<string> GetMelnomex7AsynFunctions();

        /// <summary>
        /// Set to true by Start and to false by Stop. AutoPostWorker checks it before each task and
        /// in its wait loop, and SrmBillDataPost checks it for every reader row.
        /// </summary>
        private bool isRunning;
        /// <summary>
        /// 日志对象
        /// </summary>
        protected ILog Logger
        {
            // Resolved on each access and named after the runtime type, so subclasses log under
            // their own type name.
            get { return LogManager.GetLogger(this.GetType()); }
        }
        /// <summary>
        /// SRM系统服务端接口对象
        /// </summary>
        protected IAppServicePortal AppServicePortal
        {
            // Resolved from the container on each access under the name "ServerObj". It supplies
            // config load/save and file loading for the domain.
            get { return Global.Instance.Container.Resolve<IAppServicePortal>("ServerObj"); }
        } 
        /// <summary>
        /// 系统主数据库帐套对象
        /// </summary>
        protected ISingleDbAccess DbAccount
        {
            // Used by SrmBillDataPost to read t_functional and t_appinstances rows.
            get { return Global.Instance.Container.Resolve<ISingleDbAccess>("ServerObj"); }
        }
        /// <summary>
        /// 查询源存储中心对象
        /// </summary>
        protected IQuerySourceStoreCenter QuerySourceStoreCenter
        {
            // Receives the row batches that SrmBillDataPost builds.
            get { return Global.Instance.Container.Resolve<IQuerySourceStoreCenter>("ServerObj"); }
        }
        /// <summary>
        /// 获取当前客户端凭证
        /// </summary>
        protected Passport CurrPassport
        {
            // Cast from whatever Global holds under "Passport"; the domain number used by every
            // job comes from it, so one must be present before the timer fires.
            get { return (Passport)Global.Instance["Passport"]; }
        }
        /// <summary>
        /// 获取当前访问的域号
        /// </summary>
        protected string CurrDomainNum
        {
            get
            {
                return CurrPassport.Properties.GetString("DomainNumber");
            }
        }

        /// <summary>
        /// 获取ERP帐套数据访问对象
        /// </summary>
        protected ISingleDbAccess GetErpAccess()
        {
            // Builds a new SQL Server access object from the subclass connection string on every
            // call; nothing is cached between calls.
            string accConnectionString = GetAccConnectionString();
            var erpDataAccess = new SingleDbAccess(accConnectionString, new DbAccess(new SqlDbFactory()));
            return erpDataAccess;
        }
        /// <summary>
        /// 执行查询金蝶ERP数据
        /// </summary>
        /// <param name="sql">查询语句</param>
        /// <param name="sqlParams">查询参数</param>
        /// <param name="limitRecord">限制行数 0代表不限制</param>
        /// <returns></returns>
        public DataTable QueryErpData(string sql, IgnoreCaseHashtable sqlParams, int limitRecord)
        {
            var erpDataAccess = GetErpAccess();
            // limitRecord is passed straight to ExecuteTable; only the row count is logged, not
            // the SQL.
            var result = erpDataAccess.ExecuteTable(limitRecord, sql, sqlParams);
            Logger.Debug(String.Format("call QueryErpData {0}", result.Rows.Count));
            return result;
        }

        public void Start()
        {
            // The flag is set before the timer exists because the first tick is due at zero delay
            // and may run immediately.
            isRunning = true;
            timer = new Timer(SchedulerInvoke, null, new TimeSpan(0, 0, 0), new TimeSpan(0, 2, 0));
        }
        /// <summary>
        /// Guards against overlapping ticks: a tick that finds it set returns at once. The finally
        /// block clears it even if a job throws.
        /// </summary>
        private bool isChecking = false;
        /// <summary>
        /// Each job has its own try/catch, so a failed barcode sync still lets the auto-post job
        /// run in the same tick.
        /// </summary>
        private void SchedulerInvoke(Object state)
        {
            if (isChecking)
            {
                return;
            }
            try
            {
                isChecking = true;
                try
                {
                    //条码同步
                    Melnomex7BarcodeDownload();
                }
                catch (Exception e)
                {
                    Logger.Error(e);
                }
                //自动补差
                try
                {
                    AutoPostWorker(state);
                }
                catch (Exception e)
                {
                    Logger.Error(e);
                }
            }
            finally
            {
                isChecking = false;
            }
        }
        #region Melnomex7标签同步
        /// <summary>
        /// Upserts labels that were created or blanked out between the last successful run and now.
        /// It works per function key, in pages of 300, matched on FRowID.
        /// </summary>
        private void Melnomex7BarcodeDownload()
        {
            //获取当前域的帐套配置（采购业务）
            IgnoreCaseHashtable settingTables = AppServicePortal.LoadConfig(this.CurrDomainNum, this.AppInstanceKey, "AccountSetting");
            // The sync runs only when enableMelnomex7Asyn is set in the domain's AccountSetting config.
            bool enableAsyn = settingTables.GetValue<bool>("enableMelnomex7Asyn");
            // The sync is off unless the domain config enables it, and nothing is written in that
            // case.
            if (!enableAsyn)
            {
                Logger.Info("Melnomex7同步服务没有开启");
                return;
            }
            Logger.Info("开始Suf7标签同步");
            string accConnectionString = this.GetAccConnectionString();
            if (String.IsNullOrEmpty(accConnectionString))
            {
                Logger.Warn("本地帐套连接未配置");
                return;
            }
            //1. 查找是否有标签表
            SingleDbAccess erpAccess = new SingleDbAccess(accConnectionString, new DbAccess(new SqlDbFactory()));
            // Checks sys.sysobjects for a user table (xtype 'U') of that name; without it there is
            // nowhere to write.
            bool labelTableExisted = ((int)erpAccess.ExecuteScalar("SELECT COUNT(id) FROM sys.sysobjects WHERE name='t_melnomex_barcode' and  xtype='U'")) > 0;
            if (!labelTableExisted)
            {
                Logger.Warn("在本地帐套中没检测到SUF7标签表(t_melnomex_barcode)");
                return;
            }
            //2. 检查启用同步的功能
            ICollection<String> funcKeys = GetMelnomex7AsynFunctions();
            if (funcKeys.Count == 0)
            {
                Logger.Warn("待同步标签功能清单为空");
                return;
            }
            //开始范围以上次成功结束时间为限,如果是第一次则以开账时间为准
            DateTime endTime = Global.Instance.Container.Resolve<IGlobalEnvironment>("ServerObj").GetCurrentTime();
            // This fixed start is used only when no last-success time is stored in the config.
            DateTime beginTime = new DateTime(2017, 3, 1);
            if (settingTables.ContainsKey("melnomex7LastSucessTime"))
            {
                beginTime = settingTables.GetValue<DateTime>("melnomex7LastSucessTime");

            }
            Logger.Info(String.Format("本地同步标签范围:{0:yyyy-MM-dd HH:mm:ss} ~ {1:yyyy-MM-dd HH:mm:ss}",beginTime,endTime));
            IStoreDataProvider newDataAccess = Global.Instance.Container.Resolve<IStoreDataProvider>("StandardStoreDataProvider");
            // If any key fails, the stored start time is not advanced, so the next tick retries
            // the whole window for all keys. Rows already written are matched again by FRowID and
            // updated rather than duplicated.
            bool allKeysSynced = true;
            foreach (var fKey in funcKeys)
            {
                try
                {
                    var sourceFilter = BulidLabelQueryFilter(fKey, beginTime, endTime);
                    var labelCount = newDataAccess.GetLabelRecordCount(CurrDomainNum, fKey, sourceFilter);
                    if (labelCount < 1)
                    {
                        Logger.Info(fKey + " 没有待同步的标签");
                        continue;
                    }
                    //这里采取每页300条
                    int pageCount = int.Parse((labelCount / 300).ToString());
                    if (pageCount * 300 != labelCount)
                    {
                        pageCount++;
                    }
                    //分批进行
                    for (int pIndex = 0; pIndex < pageCount; pIndex++)
                    {
                        // pIndex is zero-based and the page size matches the 300 used for
                        // pageCount.
                        var labelTableData = newDataAccess.GetLabelTable(CurrDomainNum, fKey, null, sourceFilter, pIndex, 300);
                        // An empty page is logged and skipped; it does not mark the key as failed.
                        if (labelTableData == null || labelTableData.Rows.Count == 0)
                        {
                            Logger.Warn(String.Format("{0} 第 {1} 页标签数据为空", fKey, pIndex));
                            continue;
                        }
                        StringBuilder rowsConditions = new StringBuilder();
                        //获取当前已经下载到ERP帐套的对应标签ID
                        foreach (DataRow lRow in labelTableData.Rows)
                        {
                            if (rowsConditions.Length > 0)
                            {
                                rowsConditions.Append(",");
                            }
                            // Builds an IN list from the page's __ROWID__ values, with single
                            // quotes doubled. For example, three rows become 'a','b','c'.
                            rowsConditions.Append(string.Format("'{0}'", Convert.ToString(lRow["__ROWID__"]).Replace("'", "''")));
                        }
                        // Loads only the existing barcode rows for this page. Its schema also
                        // serves as the template for new rows.
                        var barcodeTable = erpAccess.ExecuteTable(String.Format("select * from t_melnomex_barcode where FRowID in ({0})", rowsConditions));
                        //批量处理标签数据
                        foreach (DataRow lRow in labelTableData.Rows)
                        {

                            // Uses the same quote doubling inside the DataTable.Select filter
                            // expression.
                            var erpRows = barcodeTable.Select(String.Format("FRowID='{0}'", Convert.ToString(lRow["__ROWID__"]).Replace("'", "''")));
                            // A label already in t_melnomex_barcode is updated in place. Otherwise a
                            // detached new row is filled and added further down.
                            DataRow erpRow = erpRows.Length > 0 ? erpRows[0] : barcodeTable.NewRow();
                            // FRowID is set here from __ROWID__, and the column loop below skips
                            // FRowID so this value is not overwritten.
                            erpRow["FRowID"] = lRow["__ROWID__"];
                            //批量拷贝列数据
                            foreach (DataColumn dc in labelTableData.Columns)
                            {
                                // Only columns with the same name in both tables are copied; other
                                // source columns are ignored.
                                if (barcodeTable.Columns.Contains(dc.ColumnName) && dc.ColumnName != "FRowID")
                                {
                                    var val = lRow[dc];
                                    //尝试转换类型
                                    if (val != DBNull.Value && dc.DataType != barcodeTable.Columns[dc.ColumnName].DataType)
                                    {
                                        try
                                        {
                                            val = Convert.ChangeType(val, barcodeTable.Columns[dc.ColumnName].DataType);
                                        }
                                        catch
                                        {
                                            val = DBNull.Value;
                                        }
                                    }
                                    erpRow[dc.ColumnName] = val;
                                    // For these two domain numbers, FQTY is overwritten by FAUXQTY
                                    // after the normal copy whenever the source has that column.
                                    // The value is assigned without the type conversion above.
                                    if (this.CurrDomainNum.Equals("260000184") && dc.ColumnName.Equals("FQTY", StringComparison.CurrentCultureIgnoreCase) && labelTableData.Columns.Contains("FAUXQTY"))
                                    {
                                        //使用辅助单位数量
                                        erpRow[dc.ColumnName] = lRow["FAUXQTY"];

                                    }
                                    else if (this.CurrDomainNum.Equals("260000426") && dc.ColumnName.Equals("FQTY", StringComparison.CurrentCultureIgnoreCase) && labelTableData.Columns.Contains("FAUXQTY"))
                                    {
                                        //使用辅助单位数量
                                        erpRow[dc.ColumnName] = lRow["FAUXQTY"];

                                    }
                                }

                            }
                            // A blanked-out label gets FStatus 99 after the column copy, so this
                            // status overrides any copied FStatus.
                            if (lRow.GetValue<bool>("__BlankOut__"))
                            {
                                erpRow["FStatus"] = 99;
                            }
                            // Existing rows are already in barcodeTable, so only new rows need to
                            // be added.
                            if (erpRows.Length == 0)
                            {
                                barcodeTable.Rows.Add(erpRow);
                            }
                        }
                        //批量提交
                        var changesData = barcodeTable.GetChanges();
                        if (changesData != null)
                        {
                            erpAccess.SaveAndUpdate(changesData, "t_melnomex_barcode");
                        }
                    }

                }
                catch (Exception e)
                {
                    // The error is logged and the loop moves on to the next key; only the saved
                    // start time is held back.
                    Logger.Error("同步 " + fKey + " 功能标签时发生 " + e.Message + " 错误！", e);
                    allKeysSynced = false;
                }
            }
            if (!allKeysSynced)
            {
                Logger.Warn("部分功能标签同步失败，保留本次同步范围");
                return;
            }
            //重写域设置记录
            settingTables = AppServicePortal.LoadConfig(this.CurrDomainNum, this.AppInstanceKey, "AccountSetting");
            // The end time is saved only when every function key synced, and it becomes the
            // start of the next window.
            settingTables["melnomex7LastSucessTime"] = endTime;
            AppServicePortal.SaveConfig(this.CurrDomainNum, this.AppInstanceKey, "AccountSetting", settingTables);
            Logger.Info("完成Suf7标签同步");
        }
        /// <summary>
        /// Matches rows with FFuncKey equal to funcKey and either __CreateTime__ or
        /// __BlankOutTime__ inside the window. Both bounds are inclusive, so a label stamped
        /// exactly at endTime also falls in the next window, which begins at that time.
        /// </summary>
        private IgnoreCaseHashtable BulidLabelQueryFilter(string funcKey, DateTime beginTime, DateTime endTime)
        {
            IgnoreCaseHashtable dateValues = new IgnoreCaseHashtable();
            dateValues.Add("$gte", beginTime);
            dateValues.Add("$lte", endTime);
            IgnoreCaseHashtable queryFilter = new IgnoreCaseHashtable();
            queryFilter.Add("FFuncKey", funcKey);
            List<IgnoreCaseHashtable> orConditions = new List<IgnoreCaseHashtable>();
            IgnoreCaseHashtable createCondition = new IgnoreCaseHashtable();
            createCondition.Add("__CreateTime__", dateValues);
            orConditions.Add(createCondition);
            IgnoreCaseHashtable blankOutCondition = new IgnoreCaseHashtable();
            blankOutCondition.Add("__BlankOutTime__", dateValues);
            orConditions.Add(blankOutCondition);
            queryFilter.Add("$or", orConditions);
            return queryFilter;
        }
        #endregion
        /// <summary>
        /// Reads the enabled tasks from auto.xml and the SQL scripts from dataSource.xml. It queues
        /// one worker per task and blocks until all workers finish or Stop is called.
        /// </summary>
        private void AutoPostWorker(Object state)
        {
            Logger.Info("start " + this.GetType().FullName);
            try
            {
                //1，取得自动过账配置文件
                byte[] autoFileData = AppServicePortal.LoadFileData(CurrPassport.Properties.GetString("DomainNumber"), AppInstanceKey, "configs/auto.xml");
                // A missing or empty settings file ends the job silently.
                if (autoFileData == null || autoFileData.Length == 0)
                {
                    return;
                }
                XmlDocument autoDoc = new XmlDocument();
                autoDoc.Load(new MemoryStream(autoFileData));
                // Only item elements under the autoSetting root whose enable attribute is the
                // string 'true' are run.
                XmlNodeList autoTasks = autoDoc.SelectNodes("autoSetting/item[@enable='true']");
                if (autoTasks == null || autoTasks.Count == 0)
                {
                    Logger.Info("no autoSetting is enable.");
                    return;
                }

                //2，取得数据源配置文件
                byte[] sqlFileData = AppServicePortal.LoadFileData(CurrPassport.Properties.GetString("DomainNumber"), AppInstanceKey, "configs/dataSource.xml");
                if (sqlFileData == null || sqlFileData.Length == 0)
                {
                    return;
                }
                XmlDocument sqlDoc = new XmlDocument();
                sqlDoc.Load(new MemoryStream(sqlFileData));
                // Keyed by the final SQL text, so two tasks with identical SQL share one flag.
                // Both the loop and the workers lock it.
                IgnoreCaseDictionary<Boolean> subTaskFlags = new IgnoreCaseDictionary<bool>();
                // Incremented before each worker is queued and decremented in the worker's finally
                // block, so the wait loop cannot see zero before a queued task has run.
                int pendingTasks = 0;
                //3，遍历所有有效的自动过账子任务
                foreach (XmlElement autoItem in autoTasks)
                {
                    // After Stop, no further tasks are queued; tasks already queued still run.
                    if (!isRunning)
                    {
                        break;
                    }
                    //取得数据源自动过账任务键值
                    String sqlKey = autoItem.Attributes["key"].Value;
                    //取得自动过账目标功能
                    string targetFuncNum = autoItem.Attributes["funcNum"]?.Value;
                    //取得过滤条件
                    String filter = autoItem.InnerText;
                    // Items without a funcNum attribute are skipped.
                    if (String.IsNullOrEmpty(targetFuncNum))
                    {
                        continue;
                    }
                    //匹配Sql脚本
                    String sqlPath = "SqlScripts/sqlScript[@key='" + sqlKey + "']";
                    var sqlMapItem = sqlDoc.SelectSingleNode(sqlPath);
                    String execSql = sqlMapItem?.InnerText;
                    if (String.IsNullOrEmpty(execSql))
                    {
                        continue;
                    }
                    //处理基本查询条件
                    String synSql = execSql;
                    if (!String.IsNullOrEmpty(filter))
                    {
                        // The search is case-insensitive and finds the first "where" anywhere in
                        // the text. For example, "select * from t where a=1" with filter "b=2"
                        // becomes "... where a=1 and (b=2)", and SQL without "where" gets " where
                        // b=2".
                        int index = synSql.IndexOf("where", StringComparison.CurrentCultureIgnoreCase);
                        synSql = synSql + (index > -1 ? " and (" + filter + ")" : " where " + filter);
                    }
                    //异步执行单据数据收集任务
                    lock (subTaskFlags)
                    {
                        // The flag is set before the worker is queued, so the wait loop sees the
                        // task as pending from the start.
                        subTaskFlags[synSql] = true;
                    }
                    Interlocked.Increment(ref pendingTasks);
                    var paramArr = new IgnoreCaseHashtable();
                    paramArr.Add("synSql", synSql);
                    paramArr.Add("funcNum", targetFuncNum);
                    // The SQL and function number travel in the state object; the worker returns
                    // without posting if the SQL is missing.
                    ThreadPool.QueueUserWorkItem(obj =>
                    {
                        var loadArr = obj as IgnoreCaseHashtable;
                        String taskSql = loadArr?.GetString("synSql");
                        if (String.IsNullOrEmpty(taskSql))
                        {
                            return;
                        }
                        try
                        {
                            string targetFunc = loadArr.GetString("funcNum");
                            SrmBillDataPost(targetFunc, taskSql);
                        }
                        catch (Exception ex)
                        {
                            Logger.Error("SrmBillDataPost(" + targetFuncNum + ", " + taskSql + ")");
                            Logger.Error(ex);
                        }
                        finally
                        {
                            // The flag is cleared even when the post fails, so a failing task
                            // cannot keep the wait loop running.
                            lock (subTaskFlags)
                            {
                                subTaskFlags[taskSql] = false;
                            }
                            Interlocked.Decrement(ref pendingTasks);
                        }

                    }, paramArr);
                }
                //阻塞等待任务结束
                while (isRunning)
                {
                    // CompareExchange with 0 and 0 changes nothing and serves as an atomic read of
                    // the counter.
                    bool bingo = Interlocked.CompareExchange(ref pendingTasks, 0, 0) == 0;
                    lock (subTaskFlags)
                    {
                        foreach (var dItem in subTaskFlags)
                        {
                            bingo = bingo && !dItem.Value;
                        }
                    }
                    if (bingo)
                    {
                        break;
                    }
                    Thread.Sleep(500);
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
            finally
            {
                Logger.Info("end " + this.GetType().FullName);
            }
        }
        //SRM单据数据收集服务
        private void SrmBillDataPost(string funcNum, string executeSql)
        {
            var acctConnStr = GetAccConnectionString();
            var domainNum = CurrPassport.Properties.GetString("DomainNumber");
            // Matched with LIKE, so any wildcard characters in funcNum are applied as a pattern.
            var funcRow = DbAccount.ExecuteDbRecord("select * from t_functional where FNumber like @num", new IgnoreCaseHashtable { { "@num", funcNum } });
            //解析真实类型
            funcRow["FunctionRunArgs"] = Global.ConvertClassType(funcRow.GetString("FFullTypeName"));
            //获取实例信息
            var erpRow = DbAccount.ExecuteDbRecord("select * from t_appinstances where FRowId=@rid",
                new IgnoreCaseHashtable { { "@rid", funcRow["FInstanceId"] } });
            var container = new KdMakingLabelController();
            container.FunctionalInfo = funcRow;
            container.AppInstanceInfo = erpRow;
            var configFile = container.GetFunctionSetting(domainNum, funcNum);
            // billTable supplies only the target structure; each Clone below copies its columns,
            // not its rows.
            DataTable billTable = configFile.GetValueByPath<DataTable>("dataSource.querySource.queryTable");
            //加载sql数据
            using (SqlConnection conn = new SqlConnection(acctConnStr))
            {
                conn.Open();
                // ReadUncommitted lets the read proceed without waiting on locks held by other
                // transactions, at the cost of possibly reading uncommitted data. The command only
                // reads.
                SqlTransaction trans = conn.BeginTransaction(IsolationLevel.ReadUncommitted);
                SqlCommand cmd = conn.CreateCommand();
                cmd.Transaction = trans;
                cmd.CommandText = executeSql;
                SqlDataAdapter sqlAdapter = new SqlDataAdapter(cmd);
                DataTable cacheTable = new DataTable();
                // FillSchema gets the result's columns without reading rows, so cacheTable's
                // column order matches the reader's ordinals.
                sqlAdapter.FillSchema(cacheTable, SchemaType.Source);
                cacheTable.AcceptChanges();
                SqlDataReader reader = cmd.ExecuteReader();
                DataTable recordSet = billTable.Clone();
                //开始迁移数据
                int cacheNumber = 0;
                // Stops at the end of the results or after Stop. Rows already buffered are still
                // pushed after the loop.
                while (reader.Read() && isRunning)
                {
                    try
                    {
                        //将记录解析到原始数据集
                        DataRow oldRow = cacheTable.NewRow();
                        for (int cIndex = 0; cIndex < cacheTable.Columns.Count; cIndex++)
                        {
                            // Copied by ordinal, which is valid because the schema and the reader
                            // come from the same command.
                            oldRow[cIndex] = reader.GetValue(cIndex);
                        }
                        //将原始行记录Copy到缓存集中
                        DataRow newRow = recordSet.NewRow();
                        foreach (DataColumn dc in recordSet.Columns)
                        {
                            if (cacheTable.Columns.Contains(dc.ColumnName))
                            {
                                // Target columns without a matching source column keep their
                                // default value.
                                newRow[dc] = oldRow[dc.ColumnName];
                            }
                        }
                        recordSet.Rows.Add(newRow);
                        //将原始数据集回退
                        cacheTable.RejectChanges();
                    }
                    catch (Exception ex)
                    {
                        // A row that fails to map is logged and skipped, and it does not count
                        // toward the batch size.
                        Logger.Error(ex);
                        continue;
                    }
                    cacheNumber++;
                    //缓存数据集中，到达限定值则批量写入
                    if (cacheNumber % 100 == 0)
                    {
                        QuerySourceStoreCenter.PushQuerySourceAsyn(domainNum, funcNum, recordSet);
                        recordSet = billTable.Clone();
                        Logger.Debug("Post 100 record to " + funcNum + " cache");
                        // Waits 200 ms after each push before reading more rows.
                        Thread.Sleep(200);
                    }
                }
                reader.Close();
                // Sends the final partial batch; nothing is pushed when the row count is an exact
                // multiple of 100.
                if (recordSet.Rows.Count > 0)
                {
                    QuerySourceStoreCenter.PushQuerySourceAsyn(domainNum, funcNum, recordSet);
                    Logger.Debug(String.Format("Post {0} record to {1} cache", recordSet.Rows.Count, funcNum));
                }
                sqlAdapter.Dispose();
                cmd.Dispose();
                trans.Dispose();
                conn.Close();
            }
        }

        /// <summary>
        /// Returns without waiting for a running tick. The job loops notice the cleared flag and
        /// exit at their next check.
        /// </summary>
        public void Stop()
        {
            isRunning = false;
            timer?.Change(-1, -1);
        }

    }
}

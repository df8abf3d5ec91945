/*
 * Runs a thread-pool loop that, every two minutes, copies rows from the U8 database into the
 * server's query-source cache. Start raises the shared isRunning flag and queues JobWather, which
 * queues a JobTask each cycle. Stop clears the flag, which every loop polls so work winds down.
 * JobTask reads configs/auto.xml for enabled items and configs/dataSource.xml for their SQL,
 * queues one RunSynDataJob per item and waits until all report done. RunSynDataJob connects with
 * the settings saved under "AccountSetting", maps query rows onto the function's template table
 * and pushes them to the store center in batches of 100.
 */
using LabelCloud.Business.AppPlugs;
using LabelCloud.Business.DomainContainer;
using Selvirio.Authentication;
using Selvirio.Common;
using Selvirio.Data;
using Selvirio.LabelCloudApp.ExtractCommon;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Xml;

namespace Selvirio.LabelCloudApp.YonyouU8App
{
    public class QueryService : QueryServiceBase, IServiceAddin
    {
        /// <summary>
        /// Shared stop flag polled by every loop below; only Start sets it and only Stop clears it.
        /// </summary>
        bool isRunning = false;

        protected LabelCloud.Business.DataServices.IQuerySourceStoreCenter QuerySourceStoreCenter
        {
            get { return Global.Instance.Container.Resolve<LabelCloud.Business.DataServices.IQuerySourceStoreCenter>("ServerObj"); }
        }

        #region IServiceAddin 成员

        public void Start()
        {
            this.isRunning = true;
            // Returns at once; the repeating loop runs on a pool thread.
            ThreadPool.QueueUserWorkItem(new WaitCallback(JobWather));
        }

        public void Stop()
        {
            // Does not wait for work to end: each loop sees the cleared flag at its next check.
            this.isRunning = false;
        }

        /// <summary>
        /// 定时根据配置从用友U8数据库表取数并缓存于服务器内存中
        /// </summary>
        /// <param name="state"></param>
        private void JobWather(object state)
        {
            do
            {
                // A new JobTask is queued each cycle without waiting for the previous one to
                // finish.
                ThreadPool.QueueUserWorkItem(new WaitCallback(JobTask));

                // 240 sleeps of 500 ms make a two-minute interval, split up so a Stop is noticed
                // within about half a second instead of after the full interval.
                for (int i = 0; i < 240 && isRunning; i++)
                {
                    Thread.Sleep(500);
                }
            } while (isRunning);
        }
        private void JobTask(object state)
        {
            Logger.Info("start " + this.GetType().FullName);
            try
            {
                // A missing or empty auto.xml ends this run quietly; the next cycle tries again.
                var fileData = AppServicePortal.LoadFileData(CurrPassport.Properties.GetString("DomainNumber"), AppInstanceKey, @"configs/auto.xml");
                if (fileData == null || fileData.Length == 0)
                {
                    return;
                }

                XmlDocument autoXml = new XmlDocument();
                // A null XmlResolver keeps the loader from resolving external resources referenced
                // in the file.
                autoXml.XmlResolver = null;
                autoXml.Load(new MemoryStream(fileData));
                //是否有启用的配置
                var autoSettings = autoXml.SelectNodes("autoSetting/item[@enable='true']");
                if (autoSettings == null || autoSettings.Count == 0)
                {
                    Logger.Info("no autoSetting is enable.");
                    return;
                }
                var fileData2 = AppServicePortal.LoadFileData(CurrPassport.Properties.GetString("DomainNumber"), AppInstanceKey, @"configs/dataSource.xml");
                if (fileData2 == null || fileData2.Length == 0)
                {
                    return;
                }
                XmlDocument dataSourceXml = new XmlDocument();
                dataSourceXml.XmlResolver = null;
                dataSourceXml.Load(new MemoryStream(fileData2));

                // Maps each generated SQL text to whether its sub-job is still running. Keys
                // compare case-insensitively, so items producing the same text share one entry.
                // Every access is locked because pool threads write it while this thread reads it.
                Dictionary<string, bool> subTaskFlags = new IgnoreCaseDictionary<bool>();
                foreach (XmlElement item in autoSettings)
                {
                    if (!isRunning)
                    {
                        break;
                    }

                    // key has no null check, so an item without it throws and the outer catch ends
                    // the whole run; an item without funcNum is only skipped.
                    string sqlScriptKey = item.Attributes["key"].Value;
                    string targetFuncNum = item.Attributes["funcNum"]?.Value;
                    string condition = item.InnerText;

                    if (string.IsNullOrEmpty(targetFuncNum))
                    {
                        continue;
                    }
                    // The key is placed into the XPath as is, so a key containing an apostrophe
                    // breaks the expression.
                    string executeSql = dataSourceXml.SelectSingleNode("SqlScripts/sqlScript[@key='" + sqlScriptKey + "']")?.InnerText;
                    if (string.IsNullOrEmpty(executeSql))
                    {
                        continue;
                    }
                    string synSql = executeSql;
                    if (!string.IsNullOrEmpty(condition))
                    {
                        // The test is a substring search anywhere in the script. For example,
                        // "select * from Inventory" with condition "iId>0" becomes "select * from
                        // Inventory where iId>0", while "select * from Inventory where bService=0"
                        // becomes "... where bService=0 and (iId>0)".
                        synSql = executeSql
                            + (executeSql.IndexOf("where", StringComparison.CurrentCultureIgnoreCase) > -1 ? " and (" + condition + ")" : " where " + condition);
                    }

                    // The flag is set before the job is queued so the wait loop below cannot see
                    // all flags cleared before this job has even started.
                    lock (subTaskFlags) { subTaskFlags[synSql] = true; }
                    var pars = new IgnoreCaseHashtable()
                    {
                        { "synSql",synSql},
                        {"funcNum" ,targetFuncNum }
                    };
                    ThreadPool.QueueUserWorkItem(jobObj =>
                    {
                        var par = jobObj as IgnoreCaseHashtable;
                        var sqlCmd = par?.GetString("synSql");
                        if (string.IsNullOrEmpty(sqlCmd))
                        {
                            return;
                        }
                        try
                        {
                            var funcNum = par.GetString("funcNum");
                            RunSynDataJob(funcNum, sqlCmd);
                        }
                        catch (Exception ex)
                        {
                            Logger.Error("RunSynDataJob(" + targetFuncNum + ", " + sqlCmd + ")");
                            Logger.Error(ex);
                        }
                        finally
                        {
                            // Cleared in finally so a failed job still counts as done; otherwise
                            // the wait loop would keep polling until Stop.
                            lock (subTaskFlags) { subTaskFlags[sqlCmd] = false; }
                        }
                    }, pars);
                }

                // Polls every 500 ms until every flag is false or Stop is called, so a run lasts
                // as long as its slowest sub-job.
                while (isRunning)
                {
                    bool teminateFlag = true;
                    lock (subTaskFlags)
                    {
                        foreach (var item in subTaskFlags)
                        {
                            teminateFlag &= !item.Value;
                        }
                    }

                    if (teminateFlag)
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
        /// <summary>
        /// Loads the function and app instance records for funcNum and takes the function's
        /// configured queryTable as the result layout. It then streams executeSql through a reader
        /// and copies same-named columns into that layout.
        /// </summary>
        private void RunSynDataJob(string funcNum, string executeSql)
        {
            var connStr = this.GetConnectionString();
            var domainNumber = CurrPassport.Properties.GetString("DomainNumber");

            var dbAccess = Global.Instance.Container.Resolve<ISingleDbAccess>("ServerObj");
            // The lookup uses LIKE, so % or _ in funcNum act as wildcards.
            var funcInfo = dbAccess.ExecuteDbRecord("select * from t_functional where FNumber like @num",
                new IgnoreCaseHashtable()
                {
                    { "@num",funcNum }
                });
            funcInfo["FunctionRunArgs"] = Global.ConvertClassType(funcInfo.GetString("FFullTypeName"));
            var appInstance = dbAccess.ExecuteDbRecord("select * from t_appinstances where FRowId=@rid"
                , new IgnoreCaseHashtable()
                {
                    { "@rid",funcInfo["FInstanceId"]}
                }
                );

            // The controller is built only to read the function's setting; its queryTable is the
            // template cloned for every batch pushed below.
            var target = new U8AppMakinglabelController()
            {
                FunctionalInfo = funcInfo,
                AppInstanceInfo = appInstance,
            };
            var func = target.GetFunctionSetting(domainNumber, funcNum);
            var tempTable = func.GetValueByPath<DataTable>("dataSource.querySource.queryTable");

            using (SqlConnection connection = new SqlConnection(connStr))
            {
                connection.Open();
                // ReadUncommitted lets the read go ahead without waiting on U8 write locks, at the
                // cost of possibly seeing uncommitted rows.
                var transaction = connection.BeginTransaction(IsolationLevel.ReadUncommitted);

                var selectCmd = connection.CreateCommand();
                selectCmd.Transaction = transaction;
                selectCmd.CommandText = executeSql;

                SqlDataAdapter dataAdapter = new SqlDataAdapter(selectCmd);
                DataTable queryTable = new DataTable();
                // FillSchema gets only the query's column layout, which sets both how many values
                // are read from each reader row and the names matched against the template.
                dataAdapter.FillSchema(queryTable, SchemaType.Source);
                queryTable.AcceptChanges();

                var dataReader = selectCmd.ExecuteReader();
                var resultTable = tempTable.Clone();
                int count = 0;
                while (dataReader.Read() && isRunning)
                {
                    try
                    {
                        DataRow row = queryTable.NewRow();
                        for (int i = 0; i < queryTable.Columns.Count; i++)
                        {
                            row[i] = dataReader.GetValue(i);
                        }
                        DataRow newRow = resultTable.NewRow();
                        // Template columns the query lacks keep their default value; query columns
                        // the template lacks are dropped.
                        foreach(DataColumn col in resultTable.Columns)
                        {
                            if (queryTable.Columns.Contains(col.ColumnName))
                            {
                                newRow[col] = row[col.ColumnName];
                            }
                        }
                        resultTable.Rows.Add(newRow);
                        queryTable.RejectChanges();
                    }
                    catch (Exception ex)
                    {
                        // A row that fails to copy is logged and skipped and does not count toward
                        // the batch.
                        Logger.Error(ex);
                        continue;
                    }
                    count++;
                    // With 250 good rows, batches of 100 and 100 are pushed here and the last 50
                    // after the loop. A fresh clone follows each push so the pushed table is not
                    // filled further, and the 200 ms pause spaces out the pushes.
                    if (count % 100 == 0)
                    {
                        QuerySourceStoreCenter.PushQuerySourceAsyn(domainNumber, funcNum, resultTable);
                        resultTable = tempTable.Clone();
                        Logger.Debug("Post 100 record to " + funcNum + " cache");
                        Thread.Sleep(200);
                    }
                }

                dataReader.Close();

                //将剩余数据缓存起来
                if (resultTable.Rows.Count > 0)
                {
                    // Also runs when Stop ended the read early, so rows already copied are still
                    // pushed.
                    QuerySourceStoreCenter.PushQuerySourceAsyn(domainNumber, funcNum, resultTable);
                }

                dataAdapter.Dispose();
                selectCmd.Dispose();
                transaction.Dispose();
                connection.Close();
            }
        }

        #endregion


        /// <summary>
        /// Read from the global instance on every access.
        /// </summary>
        protected Passport CurrPassport
        {
            get { return (Passport)Global.Instance["Passport"]; }
        }
        protected string CurrDomainNum
        {
            get { return CurrPassport.Properties.GetString("DomainNumber"); }
        }
        protected IAppServicePortal AppServicePortal
        {
            get
            {
                return Global.Instance.Container.Resolve<IAppServicePortal>("ServerObj");
            }
        }
        string appInstanceKey = "";
        /// <summary>
        /// 当前应用程序实例的唯一键
        /// </summary>
        protected string AppInstanceKey
        {
            get
            {
                if (!string.IsNullOrEmpty(appInstanceKey))
                {
                    return appInstanceKey;
                }

                var dbAccess = Global.Instance.Container.Resolve<ISingleDbAccess>("ServerObj");
                // Cached only once non-empty, so an empty result is queried again on the next
                // access.
                appInstanceKey = (string)dbAccess.ExecuteScalar(
                    "select FInstanceKey from t_appinstances where FAppKey='YonyouU8App' and FIsActive=1");
                return appInstanceKey;
            }
        }
        /// <summary>
        /// Built from the values AccountSettingForm saves under "AccountSetting" for the active
        /// instance.
        /// </summary>
        protected override string GetConnectionString()
        {
            var connSetting = this.AppServicePortal.LoadConfig(this.CurrDomainNum, AppInstanceKey, "AccountSetting");
            return new SqlConnectionStringBuilder()
            {
                DataSource = connSetting.GetString("DataSource"),
                InitialCatalog = connSetting.GetString("InitialCatalog"),
                UserID = connSetting.GetString("UserID"),
                Password = connSetting.GetString("Password")
            }.ToString();
        }
    }
}

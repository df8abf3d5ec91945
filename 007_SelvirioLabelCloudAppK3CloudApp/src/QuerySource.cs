/*
 * Periodically reads the auto-sync configuration of the active K3CloudApp instance. For each
 * enabled item it queries ERP data with the item's filter and pushes the rows to the query source
 * store in batches. Start launches JobWather, which queues a JobTask every two minutes until Stop
 * clears the shared isRunning flag. JobTask runs RunSynDataJob for each item on the thread pool
 * and waits for all of them. GetErpData builds the arguments and credentials and delegates to an
 * IMelnomexService, which it loads once through a Python script.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;
using System.Text.RegularExpressions;
using Microsoft.Scripting.Hosting;
using Selvirio.Common;
using Microsoft.Practices.Unity;
using Selvirio.Business;
using LabelCloud.Business.DataServices;
using LabelCloud.Business.AppPlugs;
using Selvirio.Authentication;
using LabelCloud.Business.LabelServices;
using System.IO;
using System.Threading;
using Selvirio.Data;
using System.Data;
using log4net;

namespace Selvirio.LabelCloudApp.K3CloudApp
{
    public class QuerySource : IQuerySource, IServiceAddin
    {
        /// <summary>
        /// The store is resolved from the container on every access rather than kept in a field.
        /// </summary>
        protected LabelCloud.Business.DataServices.IQuerySourceStoreCenter QuerySourceStoreCenter
        {
            get { return Global.Instance.Container.Resolve<LabelCloud.Business.DataServices.IQuerySourceStoreCenter>("ServerObj"); }
        }

        protected ILog logger = LogManager.GetLogger(typeof(QuerySource));

        /// <summary>
        /// JobWather, JobTask and the per-item workers all share this flag. Stop only clears it, so
        /// running work stops at its next check.
        /// </summary>
        bool isRunning;
        public void Start()
        {
            isRunning = true;
            // The watcher runs on a thread-pool thread, so Start returns at once.
            ThreadPool.QueueUserWorkItem(JobWather);
        }

        public void Stop()
        {
            isRunning = false;
        }

        void JobWather(object state)
        {
            do
            {
                // A new JobTask is queued on each pass without waiting for the previous one to
                // finish.
                ThreadPool.QueueUserWorkItem(JobTask);
                // 240 sleeps of 500 ms make 120 s. Checking isRunning every half second lets Stop
                // end the wait within about 0.5 s.
                for (int i = 0; i < 240 && isRunning; i++)//每2分钟检查一下是否要ReLoadConfig
                {
                    Thread.Sleep(500);
                }
            } while (isRunning);
        }

        void JobTask(object state)
        {
            logger.Info("start " + this.GetType().FullName);
            try
            {
                // configs/auto.xml is read from the current domain's app instance files. A missing
                // or empty file ends the job quietly.
                byte[] autoSettingData = AppInstanceMgr.LoadFileData(CurrPassport.Properties.GetString("DomainNumber"), AppInstanceKey, "configs/auto.xml");

                if (autoSettingData == null || autoSettingData.Length == 0)
                    return;

                XmlDocument autoSettingDoc = new XmlDocument();
                // 解决XmlDocument读写因为文件编码格式导致的问题
                autoSettingDoc.Load(new MemoryStream(autoSettingData));
                // Only item elements under autoSetting with enable="true" run. Each gives its
                // function number in the funcNum attribute and its filter as inner text.
                XmlNodeList nodes = autoSettingDoc.SelectNodes("autoSetting/item[@enable='true']");
                if (nodes == null || nodes.Count == 0)
                {
                    logger.Info("no autoSetting is enable.");
                    return;
                }

                // Holds one flag per filter text. Each flag is set to true before its worker
                // starts and cleared when the worker ends, so items with the same filter share one
                // flag.
                var subTaskFlags = new IgnoreCaseDictionary<bool>();
                foreach (XmlElement e in nodes)
                {
                    // After Stop, no further items start and the wait loop below is skipped.
                    if (!isRunning)
                    {
                        break;
                    }
                    var runFuncNum = e.Attributes["funcNum"]?.Value;
                    var runfilter = e.InnerText;

                    subTaskFlags[runfilter] = true;
                    // The values reach the worker through the state argument of QueueUserWorkItem.
                    var param = new IgnoreCaseHashtable { { "funcNum", runFuncNum }, { "filter", runfilter } };

                    ThreadPool.QueueUserWorkItem((obj) =>
                    {
                        IgnoreCaseHashtable p = obj as IgnoreCaseHashtable;
                        var obj_funcNum = obj is IgnoreCaseHashtable ? ((IgnoreCaseHashtable)p)
                            .GetString("funcNum") : null;
                        var obj_filter = obj is IgnoreCaseHashtable ? ((IgnoreCaseHashtable)p)
                            .GetString("filter") : null;

                        // Items with an empty filter are skipped; the finally below is not
                        // reached, so their flag is cleared here.
                        if (string.IsNullOrEmpty(obj_filter))
                        {
                            subTaskFlags[runfilter] = false;
                            return;
                        }
                        try
                        {
                            // A failure in one item is logged and does not affect the others.
                            RunSynDataJob(obj_funcNum, obj_filter);
                        }
                        catch (Exception ex)
                        {
                            this.logger.Error($"RunSynDataJob({runFuncNum},{obj_filter})");
                            this.logger.Error(ex);
                        }
                        finally
                        {
                            // The flag is cleared in finally, so the wait loop can end even when
                            // RunSynDataJob throws.
                            subTaskFlags[obj_filter] = false;
                        }
                    }, param);
                }
                // Polls every 500 ms until every flag is false. For example, flags {A:false,
                // B:true} give f = true & false = false, so the loop sleeps and checks again.
                while (isRunning)
                {
                    bool f = true;
                    foreach (var flag in subTaskFlags)
                    {
                        f &= !flag.Value;
                    }

                    if (f)
                        break;

                    Thread.Sleep(500);
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
            finally
            {
                logger.Info("end " + this.GetType().FullName);
            }
        }

        /// <summary>
        /// Loads the functional record by funcNum with LIKE, then the app instance it belongs to
        /// through FInstanceId, then the function setting. The setting's
        /// dataSource.querySource.queryTable defines the columns that are pushed.
        /// </summary>
        private void RunSynDataJob(string runFuncNum, string runfilter)
        {
            var domainNumber = CurrPassport.Properties.GetString("DomainNumber");
            var dbSelvirio = Global.Instance.Container.Resolve<ISingleDbAccess>("ServerObj");
            var functionalInfo = dbSelvirio.ExecuteDbRecord(@"select * from t_functional where FNumber like @num",
                new IgnoreCaseHashtable() { { "@num", runFuncNum } });
            functionalInfo["FunctionRunArgs"] = Global.ConvertClassType(functionalInfo.GetString("FFullTypeName"));

            var appInstanceInfo = dbSelvirio.ExecuteDbRecord(
               @"select * from t_appinstances where FRowId=@rid", new IgnoreCaseHashtable() { { "@rid", functionalInfo["FInstanceId"] } });

            var constroller = new K3cMakingLabelController()
            {
                AppInstanceInfo = appInstanceInfo,
                FunctionalInfo = functionalInfo
            };

            var settingDataFrom = constroller.GetFunctionSetting(domainNumber, runFuncNum);

            DataTable table = settingDataFrom.GetValueByPath<DataTable>("dataSource.querySource.queryTable");

            // Clone copies only the schema, so each batch starts as an empty table with the target
            // columns.
            DataTable newDt = table.Clone();

            var queryList = new IgnoreCaseHashtable() {
                  {"$whereCondition", runfilter}
                };

            // The filter is passed as $whereCondition with a limit of int.MaxValue, so all
            // matching rows come back in one call.
            var queryDt = GetErpData(runFuncNum, queryList, int.MaxValue);

            int pushRecordTotalCount = 0;

            for (int i = 0; i < queryDt.Rows.Count; i++)
            {
                DataRow newRow = newDt.NewRow();
                // Target columns that the ERP result lacks keep their default values, and extra
                // ERP columns are dropped.
                foreach (DataColumn column in newDt.Columns)
                {
                    if (queryDt.Columns.Contains(column.ColumnName))
                        newRow[column] = queryDt.Rows[i][column.ColumnName];
                }

                newDt.Rows.Add(newRow);


                pushRecordTotalCount++;
                // Every 100 rows the batch is pushed, replaced by a fresh clone, and followed by a
                // 200 ms pause. For example, 250 rows are pushed as 100, 100, then the last 50
                // below.
                if (pushRecordTotalCount % 100 == 0)
                {
                    QuerySourceStoreCenter.PushQuerySourceAsyn(domainNumber, runFuncNum, newDt);
                    newDt = table.Clone();
                    logger.Debug($"Post 100 record to {runFuncNum} cache");
                    Thread.Sleep(200);
                }
            }

            // Pushes the remainder. Nothing is pushed when no rows are left, which includes an
            // empty result.
            if (newDt.Rows.Count > 0)
                QuerySourceStoreCenter.PushQuerySourceAsyn(domainNumber, runFuncNum, newDt);
        }

        protected LabelCloud.Business.AppPlugs.IAppServicePortal AppInstanceMgr
        {
            get { return Global.Instance.Container.Resolve<LabelCloud.Business.AppPlugs.IAppServicePortal>("ServerObj"); }
        }

        protected Selvirio.Data.ISingleDbAccess DbSelvirio
        {
            get { return Global.Instance.Container.Resolve<Selvirio.Data.ISingleDbAccess>("ServerObj"); }
        }

        protected Passport CurrPassport
        {
            get { return (Passport)Global.Instance["Passport"]; }
        }

        string appInstanceKey;

        /// <summary>
        /// The key of the active K3CloudApp instance is cached after the first non-empty read.
        /// </summary>
        protected string AppInstanceKey
        {
            get
            {
                if (!string.IsNullOrEmpty(appInstanceKey))
                    return appInstanceKey;

                var dbSelvirio = Global.Instance.Container.Resolve<ISingleDbAccess>("ServerObj");

                appInstanceKey = dbSelvirio.ExecuteScalar(@"select FInstanceKey from t_appinstances where FAppKey = 'K3CloudApp' and FIsActive=1").ToString();
                return appInstanceKey;
            }
        }

        /// <summary>
        /// Values in queryParams that are IgnoreCaseHashtable are treated as multi-value arguments
        /// and reduced by a regex. All other values pass through unchanged.
        /// </summary>
        public DataTable GetErpData(string funcKey, IgnoreCaseHashtable queryParams, int limitRecordCount)
        {
            IgnoreCaseHashtable args = new IgnoreCaseHashtable();
            foreach (var p in queryParams)
            {
                IgnoreCaseHashtable value2 = p.Value as IgnoreCaseHashtable;
                IgnoreCaseHashtable multiArgs = new IgnoreCaseHashtable();

                if (value2 != null)
                {
                    foreach (var kv in value2)
                    {
                        var value3 = kv.Value.ToString();
                        // Takes the text after an asterisk and before a following ".*". For
                        // example, "*ABC.*" gives "ABC", and a value without that shape becomes an
                        // empty string.
                        var regex = new Regex(@"(?<=\*).+(?=\.\*)", RegexOptions.IgnoreCase | RegexOptions.Singleline);
                        var matchValue = regex.Match(value3);
                        if (matchValue.Success)
                        {
                            multiArgs[kv.Key] = matchValue.Value;
                        }
                        else
                        {
                            multiArgs[kv.Key] = string.Empty;
                        }
                    }
                    args[p.Key] = multiArgs;
                }
                else
                {
                    args[p.Key] = p.Value;
                }
            }

            // The account setting supplies the link credentials. LinkUserTag joins Account, User
            // and OrgNum with '|', as in "acc|usr|org", and the rest of the passport properties
            // are copied along.
            var accSettingModel = this.AppInstanceMgr.LoadConfig(((IgnoreCaseDictionary<object>)this.CurrPassport.Properties).GetString("DomainNumber"), AppInstanceKey, "AccountSetting");
            var authQueryInfo = new IgnoreCaseHashtable();
            authQueryInfo.CopyFrom(this.CurrPassport.Properties);
            authQueryInfo["LinkUserTag"] = $"{accSettingModel["Account"]}|{accSettingModel["User"]}|{accSettingModel["OrgNum"]}";
            authQueryInfo["LinkUserPw"] = accSettingModel["Pwd"];

            // The function's FFullTypeName is converted to run arguments, and their configFile
            // entry names the XML file loaded below.
            var functionalInfo = this.DbSelvirio.ExecuteScalar(@"select FFullTypeName from t_functional where FNumber like @num",
                new IgnoreCaseHashtable() { { "@num", funcKey } });

            var functionRunArgs = Global.ConvertClassType(functionalInfo.ToString());

            var xmlFileData = this.AppInstanceMgr.LoadFileData(((IgnoreCaseDictionary<object>)this.CurrPassport.Properties).GetString("DomainNumber"), AppInstanceKey, functionRunArgs.GetString("configFile"));

            XmlDocument doc = new XmlDocument();
            doc.Load(new MemoryStream(xmlFileData));

            // Loading through XmlDocument and taking OuterXml hands the file to the service as one
            // XML string.
            string xmlContent = doc.OuterXml;

            // Once the service is loaded it is reused, and the script setup below is skipped.
            if (melnomexService != null)
            {
                return melnomexService.QuerySourceData(authQueryInfo, xmlContent, args);
            }

            // K3Cloud_Url is set in Global.Instance and the search paths gain the current
            // directory and the instance's scripts folder before the script runs.
            Global.Instance["K3Cloud_Url"] = accSettingModel["WebUrl"];
            var appDir = Path.Combine(Global.CurrentPlugsDir, AppInstanceKey);
            var scriptDir = Path.Combine(appDir, "scripts");
            var scriptHanlder = Path.Combine(scriptDir, "scriptloader.py");

            ScriptEngine engine = Global.Instance.PythonEngine;
            var reSetPath = new List<string>(engine.GetSearchPaths());
            reSetPath.Add(Global.CurrentDirectory);
            reSetPath.Add(scriptDir);
            engine.SetSearchPaths(reSetPath);
            var scope = engine.CreateScope(new Dictionary<string, object> { { "DEBUG", true } });
            // scriptloader.py, under the plugin directory, the instance key and scripts, runs in a
            // new scope where DEBUG is true.
            engine.ExecuteFile(scriptHanlder, scope);
            // The script is expected to register an IMelnomexService under "LocalObj" in the container.
            melnomexService = Selvirio.Common.Global.Instance.Container.Resolve<IMelnomexService>("LocalObj");

            // A first failure is logged as a warning and the call is retried once. A second
            // failure propagates to the caller.
            try
            {
                return melnomexService.QuerySourceData(authQueryInfo, xmlContent, args);
            }
            catch (Exception ex)
            {
                logger.Warn(ex);
                return melnomexService.QuerySourceData(authQueryInfo, xmlContent, args);
            }
        }

        public DataTable GetLookupData(string funcKey, IgnoreCaseHashtable queryParams, int limitRecordCount)
        {
            // Lookup queries are not served by this source.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Null until GetErpData first runs the script loader, then shared by every later call.
        /// </summary>
        IMelnomexService melnomexService;

    }
}

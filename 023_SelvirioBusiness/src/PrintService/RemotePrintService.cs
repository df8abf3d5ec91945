/*
 * Builds remote print settings from configuration tables and prints Stimulsoft reports on printers
 * installed on the machine running this code. Each public entry point runs inside a
 * ReadUncommitted transaction from RaiseTransactionHandler. The CreateSetting methods call
 * GetRemotePrintSetting to load the data source, printers and templates, then attach QueryMappings
 * that tie query parameters to metadata columns. GetReport checks the request against that
 * setting, reloads the filtered rows from the user's account database and fills the stored
 * template with them. The Print methods then send the report to the matched printer.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Drawing.Printing;
using System.Security.Permissions;
using Furious;
using Furious.Authentication;
using Furious.Common;
using Furious.Data;
using Selvirio.Business.Metadata;
using Stimulsoft.Report;
using Stimulsoft.Report.Events;

namespace Selvirio.Business.PrintService
{
    public class RemotePrintService : IRemotePrintService
    {
        /// <summary>
        /// Set by the constructor. SelvirioDb resolves this field from the container only when the
        /// constructor was given null.
        /// </summary>
        private ISingleDbAccess selvirioDb = null;
        private ISmartDbAccess selvirioSDb = null;

        /// <summary>
        /// Double-checked locking: the unlocked test skips the lock once the field is set, and the
        /// second test inside the lock stops two threads that both saw null from resolving twice.
        /// </summary>
        public ISingleDbAccess SelvirioDb
        {
            get
            {
                if (selvirioDb == null)
                {
                    lock (this)
                    {
                        if (selvirioDb == null)
                        {
                            selvirioDb = Global.Instance.ContainerAdapter.Resolve<ISingleDbAccess>();
                        }
                    }
                }
                return selvirioDb;
            }
        }

        /// <summary>
        /// Wraps whichever SelvirioDb is current when first read, so it shares that database access.
        /// </summary>
        public ISmartDbAccess SelvirioSDb
        {
            get
            {
                if (selvirioSDb == null)
                {
                    lock (this)
                    {
                        if (selvirioSDb == null)
                        {
                            selvirioSDb = new SmartDbAccess(SelvirioDb);
                        }
                    }
                }
                return selvirioSDb;
            }
        }

        public ISingleDbAccess AccountDb
        {
            get; set;
        }

        private IHelper helper = null;

        public IHelper Helper
        {
            get
            {
                if (helper == null)
                {
                    lock (this)
                    {
                        if (helper == null)
                        {
                            helper = Global.Instance.ContainerAdapter.Resolve<IHelper>();
                        }
                    }
                }
                return helper;
            }
        }

        public RemotePrintService(ISingleDbAccess selvirioDb)
        {
            this.selvirioDb = selvirioDb;
        }

        /// <summary>
        /// Runs handler inside one transaction on a new connection and commits only if handler
        /// returns. An exception skips Commit and propagates after the using blocks dispose the
        /// transaction and connection, so nothing the handler wrote is committed. A null handler
        /// just commits an empty transaction.
        /// </summary>
        private static void RaiseTransactionHandler(ISingleDbAccess dbAccess, IsolationLevel isolationLevel, TransactionHandler handler)
        {
            using (DbConnection cnn = dbAccess.CreateConnection())
            {
                using (DbTransaction trans = cnn.BeginTransaction(isolationLevel))
                {
                    if (handler != null)
                    {
                        handler(trans);
                    }
                    trans.Commit();
                }
            }
        }


        /// <summary>
        /// Lists the printers installed on this machine in the order
        /// PrinterSettings.InstalledPrinters gives them. GetReport matches configured printer names
        /// against this list.
        /// </summary>
        public IList<string> GetPrinterNames()
        {
            PrintingPermission permission = new PrintingPermission(PermissionState.Unrestricted);
            permission.Level = PrintingPermissionLevel.AllPrinting;
            List<string> result = new List<string>();
            foreach (string printerName in PrinterSettings.InstalledPrinters)
            {
                result.Add(printerName);
            }
            return result;
        }

        /// <summary>
        /// Loads the mapping row for mapId, throwing if it is absent, and builds the base setting
        /// from its FPrintConfigID. It then adds one QueryMapping per mapping row of that
        /// configuration's source. result is assigned through the out parameter of
        /// GetRemotePrintSetting, so it is still null on return when the configuration has no
        /// owner.
        /// </summary>
        public RemotePrintSetting CreateSettingByMapSettingId(Guid mapId)
        {
            RemotePrintSetting result = null;

            RaiseTransactionHandler(SelvirioDb, IsolationLevel.ReadUncommitted, delegate(DbTransaction trans)
            {
                IgnoreCaseHashtable setting = SelvirioDb.ExecuteDbRecord(trans, PrintServiceSql.Sql_GetSettingRow, mapId);
                if (setting == null)
                {
                    throw new Exception("can't find the print mapping setting");
                }
                Guid printConfigId = (Guid)setting["FPrintConfigID"];
                ISource source = GetRemotePrintSetting(trans, printConfigId, out result);
                if (result != null && source != null)
                {
                    object rowId = setting["FRowId"];
                    IgnoreCaseHashtable configSpm = SelvirioDb.ExecuteDbRecord(trans, PrintServiceSql.Sql_GetConfigSource, printConfigId);
                    IList<IgnoreCaseHashtable> rows = SelvirioDb.ExecuteDbRecords(trans, PrintServiceSql.Sql_GetMapping, configSpm["FRowID"]);
                    IList<IgnoreCaseHashtable> filters = SelvirioDb.ExecuteDbRecords(trans, PrintServiceSql.Sql_GetPrintFilter, rowId);
                    foreach (IgnoreCaseHashtable curRow in rows)
                    {
                        QueryMapping map = new QueryMapping();
                        map.MetadataColumn = (Column)source.FindColumn((Guid)curRow["FLinkColumnID"]);
                        map.ParamName = curRow["FParamName"].ToString();
                        // Pairs the mapping with the filter row whose FFilterID equals the
                        // mapping's FRowID. With no such row, the value column name stays empty
                        // instead of failing.
                        IgnoreCaseHashtable curFilterRow = ((List<IgnoreCaseHashtable>)filters).Find(rec => object.Equals(rec["FFilterID"], curRow["FRowID"]));
                        map.ValueColumnName = curFilterRow != null ? curFilterRow["FColumnName"].ToString() : string.Empty;
                        result.QueryMappings.Add(map);
                    }
                }

            });
            return result;
        }

        private void MergerParamsFromSource(List<QueryMapping> beFill, ISource source, string[] keys)
        {
            foreach (string curKey in keys)
            {
                QueryMapping map = new QueryMapping();
                map.ParamName = "@" + curKey;
                IColumn col = null;
                foreach (IColumn item in source.Columns)
                {
                    if (item.Alias.Equals(curKey, StringComparison.CurrentCultureIgnoreCase))
                    {
                        col = item;
                        break;
                    }
                }
                map.MetadataColumn = (Column)col;
                map.ValueColumnName = curKey;
                if (col != null)
                {
                    beFill.Add(map);
                }
            }
        }

        /// <summary>
        /// Builds the setting for a print source and maps the caller's primary-key names onto its
        /// columns. Returns null when the source has no owner.
        /// </summary>
        public RemotePrintSetting CreateSetting(Guid printSourceId, string[] primaryKeys)
        {
            RemotePrintSetting result = null;
            RaiseTransactionHandler(SelvirioDb, IsolationLevel.ReadUncommitted, delegate(DbTransaction trans)
            {
                ISource source = GetRemotePrintSetting(trans, printSourceId, out result);
                if (result != null && source != null)
                {
                    MergerParamsFromSource(result.QueryMappings, source, primaryKeys);
                }
            });
            return result;
        }

        /// <summary>
        /// Takes the parameter names from the configuration instead of from the caller and requires
        /// at least one, throwing even before result is checked for null.
        /// </summary>
        public RemotePrintSetting CreateSetting(Guid printSourceId)
        {
            RemotePrintSetting result = null;
            RaiseTransactionHandler(SelvirioDb, IsolationLevel.ReadUncommitted, delegate(DbTransaction trans)
            {
                ISource source = GetRemotePrintSetting(trans, printSourceId, out result);
                IList<IgnoreCaseHashtable> queryParams = SelvirioDb.ExecuteDbRecords(trans, PrintServiceSql.Sql_GetPrintConfig_Params, printSourceId);
                if (queryParams.Count == 0)
                {
                    throw new Exception("the print source params must be set");
                }
                List<string> primaryKeys = new List<string>();
                foreach (IgnoreCaseHashtable item in queryParams)
                {
                    // Drops the first character, so a stored name like @FID becomes FID, which
                    // MergerParamsFromSource prefixes with @ again. An empty name makes Substring
                    // throw ArgumentOutOfRangeException.
                    primaryKeys.Add(item["FParamName"].ToString().Substring(1));
                }
                if (result != null && source != null)
                {
                    MergerParamsFromSource(result.QueryMappings, source, primaryKeys.ToArray());
                }
            });
            return result;
        }

        /// <summary>
        /// Returns null, with setting also null, when the configuration has no owner id. Otherwise
        /// it requires a source row, builds the ISource for that owner through the container's
        /// SourceBuilder within trans, and fills the setting's printers and templates. Callers use
        /// the returned ISource to look up columns for their mappings.
        /// </summary>
        private ISource GetRemotePrintSetting(DbTransaction trans, Guid printConfigId, out RemotePrintSetting setting)
        {
            setting = null;
            object configId = printConfigId;
            // A null scalar converts to an empty Guid?, which signals that no owner exists.
            Guid? spLineId = (Guid?)SelvirioDb.ExecuteScalar(trans, PrintServiceSql.Sql_GetPrintSettingConfigOwnerId, configId);
            if (!spLineId.HasValue)
            {
                return null;
            }
            setting = new RemotePrintSetting();

            IgnoreCaseHashtable sourceId = SelvirioDb.ExecuteDbRecord(trans, PrintServiceSql.Sql_GetConfigSource, configId);
            if (sourceId == null)
            {
                throw new FuriousException("尚未设置远程打印数据源");
            }

            SourceBuilder spBuilder = Global.Instance.ContainerAdapter.Resolve<SourceBuilder>();
            Guid curSourceId = (Guid)sourceId["FSourceID"];
            ISource source = spBuilder.CreateSource(curSourceId, spLineId.Value, trans);

            setting.PrintSource = (Source)source;

            IList<IgnoreCaseHashtable> printerList = SelvirioDb.ExecuteDbRecords(trans, PrintServiceSql.Sql_GetConfigPrinters, configId);
            foreach (IgnoreCaseHashtable item in printerList)
            {
                setting.Printers.Add(new RecordInfo(item));
            }
            IList<IgnoreCaseHashtable> templates = SelvirioDb.ExecuteDbRecords(trans, PrintServiceSql.Sql_GetTemplates, configId);
            foreach (IgnoreCaseHashtable item in templates)
            {
                SimpleTemplateInfo template = new SimpleTemplateInfo
                {
                    Id = (Guid)item["FRowID"],
                    Name = item["FName"].ToString(),
                    Number = item["FNumber"].ToString()
                };
                setting.Templates.Add(template);
            }
            return source;
        }

        /// <summary>
        /// Clears the template's stored dictionary, databases, data store and data sources before
        /// RegData, so the report is fed only from dataSet. Synchronize then rebuilds the
        /// dictionary from the registered data.
        /// </summary>
        protected void UpdateReportDataSources(StiReport report, DataSet dataSet)
        {
            report.Dictionary.Clear();
            report.Dictionary.ClearAllStates();
            report.Dictionary.Databases.Clear();
            report.Dictionary.DataStore.Clear();
            report.DataSources.Clear();
            report.RegData(dataSet);
            report.Reset();
            report.ClearAllStates();
            report.Dictionary.Synchronize();
        }

        /// <summary>
        /// Checks run in a fixed order, each throwing FuriousException: setting present, template
        /// and printer listed in it, printer still installed, print source set, and every mapping
        /// with a column and a matching argument. It then filters the source through the mappings,
        /// reloads its rows with arguments and fills the stored template with those rows.
        /// </summary>
        private StiReport GetReport(AuthenticationInfo authInfo, DbTransaction trans, RemotePrintSetting setting, Guid printerId, Guid templateId, IgnoreCaseHashtable arguments)
        {

            if (setting == null)
            {
                throw new FuriousException("调用远程打印失败:\r\n请检查远程打印设置!");
            }

            SimpleTemplateInfo targetTemplate = setting.Templates.Find(item => object.Equals(item.Id, templateId));
            if (targetTemplate == null)
            {
                throw new FuriousException("调用远程打印失败:\r\n选定的打印模板已经失效!");
            }
            RecordInfo printer = setting.Printers.Find(item => object.Equals(printerId, item.PrimaryKey));
            if (printer == null)
            {
                throw new FuriousException("调用远程打印失败:\r\n选定的打印机已经失效!");
            }
            List<string> printerNames = (List<string>)GetPrinterNames();
            // The comparison ignores case, and actualPrinter keeps the spelling installed on this
            // machine, which is the name the report is finally given.
            string actualPrinter = printerNames.Find(item => string.Equals(item, printer["FPrinterName"].ToString(), StringComparison.CurrentCultureIgnoreCase));
            if (string.IsNullOrEmpty(actualPrinter))
            {
                throw new FuriousException("调用远程打印失败:\r\n选定的打印机已经在服务器端删除，请及时调整设置!");
            }
            if (setting.PrintSource == null)
            {
                throw new FuriousException("调用远程打印失败:\r\n远程打印设置的数据源无效!");
            }
            foreach (QueryMapping item in setting.QueryMappings)
            {
                if (item.MetadataColumn == null)
                {
                    throw new FuriousException("调用远程打印失败:\r\n请检查设置中'{0}'查询参数对应的元数据列是否有效!", item.ParamName);
                }
                if (!arguments.ContainsKey(item.ParamName))
                {
                    throw new FuriousException("调用远程打印失败:\r\n'{0}'查询参数未设置查询值，请检查功能点的远程打印设置!", item.ParamName);
                }
                // Appends a where condition to each mapping's metadata column; for ParamName @FID
                // the text is "$this$ = @FID", and the value comes from arguments when
                // ReloadRecords runs.
                string format = string.Format("$this$ = {0}", item.ParamName);
                item.MetadataColumn.AppendWhere(format);
            }

            SourceBuilder spBuilder = new SourceBuilder();
            SmartSource smartSource = spBuilder.CreateSmartSource(setting.PrintSource, null);
            smartSource.SourceScript.WhereBase = string.Empty;
            string script = spBuilder.CreateScript(setting.PrintSource);
            SqlParser parser = new SqlParser(script);
            // authInfo must be a SelvirioAuthInfo; any other type throws InvalidCastException
            // here.
            SelvirioAuthInfo selvirioAuthInfo = (SelvirioAuthInfo)authInfo;
            // The account database is initialized and then resolved by the same ERP account
            // number, so the records are read from that account rather than from SelvirioDb.
            Global.Instance.ContainerAdapter.Resolve<IMiddleAdapter>().InitializeAccountDbAccess(selvirioAuthInfo.ErpAccountNumber);
            smartSource.DbAccess = Global.Instance.ContainerAdapter.Resolve<ISingleDbAccess>(selvirioAuthInfo.ErpAccountNumber);
            smartSource.InitializationSchema();
            smartSource.CurrentTable.Constraints.Clear();
            smartSource.ReloadRecords(parser.Where, arguments);

            // Template bytes are read inside the caller's transaction; a null or empty result
            // throws.
            byte[] reportData = (byte[])SelvirioDb.ExecuteScalar(trans, "select FBytes from T_ReportTemplate Where FRowID='{0}'", templateId);
            if (reportData == null || reportData.Length <= 0)
            {
                throw new FuriousException("选定的报表模板有错误，检查报表模板的设置.");
            }
            TemplateSourceBuilder builder = new TemplateSourceBuilder(SelvirioSDb);
            List<DataRow> headRows = new List<DataRow>();
            foreach (DataRow row in smartSource.CurrentTable.Rows)
            {
                headRows.Add(row);
            }
            // The column filter accepts every column, so the DataSet carries all columns of the
            // loaded rows.
            DataSet dataSet = builder.CreateDataSource(smartSource, headRows, delegate(DataColumn col)
            {
                return true;
            });

            StiReport report = new StiReport();
            report.Load(reportData);
            UpdateReportDataSources(report, dataSet);
            // Renders without a progress window before the printer name is set. The Print methods
            // copy that name into their own PrinterSettings.
            report.Render(false);
            report.PrinterSettings.PrinterName = actualPrinter;
            return report;

        }

        /// <summary>
        /// Builds the setting from a mapping id. CreateSettingByMapSettingId opens its own
        /// connection and transaction, and only GetReport's template read uses trans. The report
        /// prints without a dialog and is disposed before the outer transaction commits.
        /// </summary>
        public void PrintReportByMapSetting(AuthenticationInfo authInfo, Guid mapId, Guid printerId, Guid templateId, IgnoreCaseHashtable arguments)
        {
            RaiseTransactionHandler(SelvirioDb, IsolationLevel.ReadUncommitted, delegate(DbTransaction trans)
            {
                RemotePrintSetting setting = CreateSettingByMapSettingId(mapId);
                using (StiReport report = GetReport(authInfo, trans, setting, printerId, templateId, arguments))
                {
                    PrinterSettings settings = new PrinterSettings();
                    settings.PrinterName = report.PrinterSettings.PrinterName;
                    report.Print(false, settings);
                }
            });
        }

        /// <summary>
        /// Same flow as PrintReportByMapSetting, with mappings built from the caller's primaryKeys.
        /// </summary>
        public void PrintReport(AuthenticationInfo authInfo, Guid printSourceId, Guid printerId, Guid templateId, IgnoreCaseHashtable arguments, string[] primaryKeys)
        {
            RaiseTransactionHandler(SelvirioDb, IsolationLevel.ReadUncommitted, delegate(DbTransaction trans)
            {
                RemotePrintSetting setting = CreateSetting(printSourceId, primaryKeys);
                using (StiReport report = GetReport(authInfo, trans, setting, printerId, templateId, arguments))
                {
                    PrinterSettings settings = new PrinterSettings();
                    settings.PrinterName = report.PrinterSettings.PrinterName;
                    report.Print(false, settings);
                }
            });
        }

        /// <summary>
        /// Same flow, with parameter names taken from the print configuration, so a configuration
        /// without parameters throws before anything prints.
        /// </summary>
        public void PrintReport(AuthenticationInfo authInfo, Guid printSourceId, Guid printerId, Guid templateId, IgnoreCaseHashtable arguments)
        {
            RaiseTransactionHandler(SelvirioDb, IsolationLevel.ReadUncommitted, delegate(DbTransaction trans)
            {
                RemotePrintSetting setting = CreateSetting(printSourceId);
                using (StiReport report = GetReport(authInfo, trans, setting, printerId, templateId, arguments))
                {
                    PrinterSettings settings = new PrinterSettings();
                    settings.PrinterName = report.PrinterSettings.PrinterName;
                    report.Print(false, settings);
                }
            });
        }

        public void ExportReport(AuthenticationInfo authInfo, Guid functionalId, Guid printerId, Guid templateId, IgnoreCaseHashtable arguments)
        {
        }

    }
}

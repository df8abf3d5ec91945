/*
 * Extends the base label controller to add an anti-fake number to each label record. It loads the
 * function's XML config from the plugin file store, located through three database lookups. It
 * builds an extension helper by mirroring the domain's scripts to local disk and running one
 * Python script on the process-wide engine. It adds an AntiFakeNumber column to the store table
 * and the store grid layout. On save, it fills that column with a URL built from a short action
 * code for each row.
 */
using Selvirio.Common;
using Selvirio.Data;
using Microsoft.Practices.Unity;
using Microsoft.Scripting.Hosting;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;

namespace Selvirio.Business
{
    /// <summary>
    /// 防伪标签
    /// </summary>
    public class AntiFakeLabelController : LabelControllerBase
    {
        /// <summary>
        /// Shared by all instances. It serializes setting search paths, creating a scope and
        /// executing on the single engine from Global.Instance, because search paths are set on the
        /// engine itself, not per call.
        /// </summary>
        private static readonly object pythonEngineLock = new object();
        /// <summary>
        /// 获取功能点配置文件
        /// </summary>
        public override XmlDocument GetFunctionConfigDoc(string domainNumber,string funcKey)
        {
            // Reads "rawFuncNum" from the function arguments, whereas GetExtendHelper reads
            // "funcNum".
            string funcNum = GetFuncArgs(domainNumber, funcKey).GetString("rawFuncNum");

            // A missing or empty number fails here, before any database access.
            if (string.IsNullOrEmpty(funcNum))
            {
                throw new ArgumentException("功能点启动参数丢失-funcNum");
            }
            var nodeDbAccess = GetTargetDbAccess(domainNumber, funcNum);
            // The number is passed as a parameter to a LIKE comparison, so it matches exactly
            // unless it contains pattern characters.
            var funcRecrd = nodeDbAccess.ExecuteDbRecord("select * from t_functional where FNumber like @funcKey", new IgnoreCaseHashtable { { "@funcKey", funcNum } });
            // The FFullTypeName text is converted into a record, from which "configFile" is read
            // below.
            var funcInfo = Global.ConvertClassType(funcRecrd.GetString("FFullTypeName"));

            // The subquery follows the functional row's FNodeID to t_functionalnode's FInstanceId
            // and then to the t_appinstances row, which supplies the instance key and version.
            var appRecord = nodeDbAccess.ExecuteDbRecord("select * from t_appinstances where FRowID = (select FInstanceId from t_functionalnode where FRowID=@fnode)", new IgnoreCaseHashtable { { "@fnode", funcRecrd["FNodeID"] } });
            // The folder is "Plugins/{FInstanceKey}/{FVersion}/", so instance key K and version 2
            // give "Plugins/K/2/".
            byte[] pluginData = FileService.LoadFile(domainNumber, string.Format("Plugins/{0}/{1}/", appRecord["FInstanceKey"], appRecord["FVersion"]), funcInfo.GetString("configFile"));

            // A null result means the config file is absent from the store.
            if (pluginData == null)
            {
                throw new SelvirioException("config file loss. plase publish agent.");
            }

            XmlDocument xmlDoc = new XmlDocument();
            // The whole file is parsed from memory, and malformed XML throws from Load.
            xmlDoc.Load(new MemoryStream(pluginData));

            return xmlDoc;
        }

        /// <summary>
        /// 获取扩展类型
        /// </summary>
        public override IPrintLabelExtend GetExtendHelper(string domainNumber, string funcKey)
        {
            // The script is named after this value plus ".py" and is looked up in the store's
            // "scripts/" folder.
            string funcNum = GetFuncArgs(domainNumber, funcKey).GetString("funcNum");
            var pythonFileContent = FileService.LoadFile(domainNumber, "scripts/", funcNum + ".py");

            // With no script there is no extension, and callers get null.
            if (pythonFileContent == null)
            {
                return null;
            }

            // Local mirror folder under Domains/{domainNumber}/scripts in the current directory,
            // which is added to the engine's search paths below.
            string scriptDir = Path.Combine(Global.CurrentDirectory, "Domains", domainNumber, "scripts");
            var subDirs = FileService.GetDirectoryList(domainNumber, "scripts/", true);
            // The leading empty entry makes the loop copy the root "scripts/" folder as well as
            // each listed subfolder.
            List<string> dirList = new List<string> { "" };
            dirList.AddRange(subDirs);

            foreach (string dir in dirList)
            {
                var realDir = Path.Combine(scriptDir, dir);
                if (!Directory.Exists(realDir))
                {
                    Directory.CreateDirectory(realDir);
                }
                foreach (string fileName in FileService.GetDirectoryFiles(domainNumber, "scripts/" + dir))
                {
                    var remoteContext = FileService.LoadFile(domainNumber, "scripts/" + dir, fileName);

                    // FileMode.Create overwrites any earlier local copy, so each call refreshes
                    // the mirror from the store. This copying runs outside the engine lock.
                    using (FileStream fs = File.Open(Path.GetFullPath(Path.Combine(scriptDir, dir, fileName)), FileMode.Create, FileAccess.ReadWrite, FileShare.Read))
                    {
                        fs.Write(remoteContext, 0, remoteContext.Length);
                        fs.Flush();
                        fs.Close();
                    }
                }
            }

            var engine = Global.Instance.PythonEngine;
            lock (pythonEngineLock)
            {
                // Lets imports inside the script resolve against the mirrored modules and the
                // current directory.
                engine.SetSearchPaths(new List<string> { scriptDir, Global.CurrentDirectory });
                var scop = engine.CreateScope();

                try
                {
                    string script = Encoding.UTF8.GetString(pythonFileContent);
                    // The script sees the resolved Mongo access object under the name MongoAccess.
                    scop.SetVariable("MongoAccess", Global.Instance.Container.Resolve<IMongoAccess>("ServerObj"));
                    // The value the script evaluates to is converted to IPrintLabelExtend.
                    return engine.Execute<IPrintLabelExtend>(script, scop);
                }
                catch (Exception e)
                {
                    // A script or conversion failure is logged and treated like a missing script:
                    // null.
                    Logger.Error(e);
                    return null;
                }
            }
        }

        /// <summary>
        /// 获取查询表名
        /// </summary>
        protected override string GetQueryTableName(string domainNumber, string funcKey, XmlContainer cnfDoc, XmlNode queryNode)
        {
            // The table name is the value of the query node's "interfaceTag" attribute.
            var queryEle = cnfDoc.GetAttribute(queryNode, "interfaceTag");
            return queryEle.Value;
        }

        /// <summary>
        /// 初始化数据源-暂存的数据源
        /// </summary>
        protected override void OnInitStoreSourceSetting(string domainNumber, string funcKey, IgnoreCaseHashtable setting, XmlContainer cnfDoc)
        {
            // The base runs first, and the column is then added to the store table and column info
            // it set up.
            base.OnInitStoreSourceSetting(domainNumber, funcKey, setting, cnfDoc);

            //追加防伪码列
            setting.GetValueByPath<DataTable>("dataSource.storeSource.storeTable").AddColumn("AntiFakeNumber", typeof(string), "防伪码");
            // Column metadata keyed by the same name as the DataTable column just added.
            setting.GetValueByPath<IgnoreCaseHashtable>("dataSource.storeSource.columnInfo")["AntiFakeNumber"] = new IgnoreCaseHashtable
            {
                { "name", "AntiFakeNumber" },
                { "dataType", typeof(string).FullName },
                { "caption", "防伪码" },
            };
        }

        /// <summary>
        /// 初始化暂存表格设置
        /// </summary>
        protected override void OnIniStoreGridSetting(string domainNumber, string funcKey, IgnoreCaseHashtable setting, XmlContainer cnfDoc)
        {
            base.OnIniStoreGridSetting(domainNumber, funcKey, setting, cnfDoc);

            // The original layout is copied into a new table that already holds the AntiFakeNumber
            // entry, and that new table then replaces "storeGrid" under "uiLayout".
            var srcLayoutSetting = setting.GetValueByPath<IgnoreCaseHashtable>("uiLayout.storeGrid");
            //插入防伪码信息
            IgnoreCaseHashtable tempLayoutSetting = new IgnoreCaseHashtable
            {
                {
                    "AntiFakeNumber",new IgnoreCaseHashtable{
                        {"field","AntiFakeNumber"},
                        {"caption","防伪码"},
                        {"dataType",typeof(string).FullName},
                        {"isQueryFilter",true},
                    }
                },
            };

            //追加源配置信息
            tempLayoutSetting.CopyFrom(srcLayoutSetting);

            //替换
            setting.GetValue<IgnoreCaseHashtable>("uiLayout")["storeGrid"] = tempLayoutSetting;
        }

        /// <summary>
        /// 保存标签记录
        /// </summary>
        protected override void OnSaveLabelTable(string domainNumber, string funcKey, DataTable records)
        {
            base.OnSaveLabelTable(domainNumber, funcKey, records);

            // The short-code service produces the code that forms the end of each row's URL.
            IShortCode shortCode = Global.Instance.Container.Resolve<IShortCode>("ServerObj");

            foreach (DataRow record in records.Rows)
            {
                // Deleted rows are skipped, since reading fields of a deleted DataRow throws.
                if (record.RowState == DataRowState.Deleted)
                {
                    continue;
                }
                // A row without an id gets a new GUID first, because the id is sent as "recordKey"
                // for the action code.
                if (record["__ROWID__"] == DBNull.Value)
                {
                    record["__ROWID__"] = Guid.NewGuid();
                }

                // The code is requested for the caller's domain with type "Antifake" and the row
                // id.
                string actCode = shortCode.RequestActionCode(CallerPassport.Properties.GetString("DomainNumber"), "Antifake", 0, new IgnoreCaseHashtable { { "recordKey", record["__ROWID__"] } });
                // The AntiFakeUrlV2 setting and the code are joined directly, with no separator
                // added.
                string targetUrl = GlobalSetting.GetParamValue("AntiFakeUrlV2") + actCode;
                record["AntiFakeNumber"] = targetUrl;
                // Ends the row edit after AntiFakeNumber is set.
                record.EndEdit();
            }
        }
    }
}

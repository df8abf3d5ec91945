/*
 * Resolves, per tenant domain, the XML configuration and the optional Python helper for a label
 * function. The configuration path goes from the function row to its app instance and type info,
 * then loads the named config file from that instance's plugin folder. Functions whose key ends in
 * "_Share" fall back to the active PrintLabelApp instance. The helper path copies the tenant's
 * whole scripts tree to a local folder, then runs the function's script in the shared Python
 * engine and returns the object it produces.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Selvirio.Common;
using Microsoft.Scripting.Hosting;
using System.Data.Common;
using Selvirio.Data;
using System.IO;
using Microsoft.Practices.Unity;
using System.Xml;

namespace Selvirio.Business
{
    /// <summary>
    /// 流水号标签控制器
    /// </summary>
    public class SerialLabelController : LabelControllerBase
    {
        /// <summary>
        /// 获取功能配置对象
        /// </summary>
        /// <param name="funcKey">功能键值</param>
        /// <returns></returns>
        public override System.Xml.XmlDocument GetFunctionConfigDoc(string domainNumber, string funcKey)
        {
            var dbAccess = Global.Instance.GetInstanceAccess(domainNumber);
            using (var conn = dbAccess.CreateConnection())
            using (var trans = conn.BeginTransaction())
            {
                // The reads share one connection and transaction; when no function row is found,
                // the method returns null.
                var func = dbAccess.ExecuteDbRecord(trans, "select * from t_functional where FNumber like @func", new IgnoreCaseHashtable { { "@func", funcKey } });
                if (func == null || func.Count == 0)
                {
                    return null;
                }
                var inst = dbAccess.ExecuteDbRecord(trans, "select * from t_appinstances where FRowId=@key", new IgnoreCaseHashtable { { "@key", func["FInstanceId"] } });
                var labelAppType = Global.ConvertClassType(func.GetString("FFullTypeName"));
                // Files are looked up under Plugins/{instance key}/{version}/, using the
                // configFile name from the function's type info.
                var bts = FileService.LoadFile(domainNumber, string.Format("Plugins/{0}/{1}/", inst["FInstanceKey"], inst["FVersion"]), labelAppType.GetString("configFile"));
                if (bts == null || bts.Length == 0)
                {
                    //包括共享标签:
                    //对于共享标签，如果未定义XML，则返回通用的打印XML构建Doc
                    if (funcKey.EndsWith("_Share"))
                    {
                        // The fallback keeps the same configFile name and only swaps the instance
                        // folder.
                        inst = dbAccess.ExecuteDbRecord(trans, "select * from t_appinstances where FAppKey='PrintLabelApp' and FIsActive=1");
                        bts = FileService.LoadFile(domainNumber, string.Format("Plugins/{0}/{1}/", inst["FInstanceKey"], inst["FVersion"]), labelAppType.GetString("configFile"));
                    }
                    // If still nothing is loaded, the result is null rather than an empty
                    // document.
                    if (bts == null || bts.Length == 0) return null;
                }
                var doc = new XmlDocument();
                doc.Load(new System.IO.MemoryStream(bts));
                return doc;
            }
        }

        /// <summary>
        /// 获取辅助对象
        /// </summary>
        /// <param name="funcKey">功能键值</param>
        /// <returns></returns>
        public override IPrintLabelExtend GetExtendHelper(string domainNumber, string funcKey)
        {
            // Without a script named after funcKey there is no helper, and nothing is copied.
            var bts = FileService.LoadFile(domainNumber, "scripts/", funcKey + ".py");
            if (bts == null) return null;

            var scriptsLocalDir = Path.Combine(Global.CurrentDirectory, "Domains", domainNumber, "scripts");
            var allScriptsInnerPaths = FileService.GetDirectoryList(domainNumber, "scripts/", true);
            // The empty entry stands for the scripts root, so the root's files are copied along
            // with every subfolder's.
            var allScriptsDirPaths = new List<string> { "" };
            allScriptsDirPaths.AddRange(allScriptsInnerPaths);
            foreach (var path in allScriptsDirPaths)
            {
                var copyToPath = Path.Combine(scriptsLocalDir, path);
                if (!Directory.Exists(copyToPath))
                {
                    Directory.CreateDirectory(copyToPath);
                }
                foreach (var fileName in FileService.GetDirectoryFiles(domainNumber, "scripts/" + path))
                {
                    var fileByts = FileService.LoadFile(domainNumber, "scripts/" + path, fileName);
                    // FileMode.Create overwrites earlier copies on every call, so the local tree
                    // follows the file service; a copy failure is not caught and reaches the
                    // caller.
                    using (var fs = File.Open(Path.GetFullPath(Path.Combine(scriptsLocalDir, path, fileName)), FileMode.Create, FileAccess.ReadWrite, FileShare.Read))
                    {
                        fs.Write(fileByts, 0, fileByts.Length);
                        fs.Flush();
                        fs.Close();
                    }
                }
            }
            var py = Global.Instance.PythonEngine;
            // The local scripts folder goes on the search path so the script can import the copied
            // modules.
            py.SetSearchPaths(new List<string> { scriptsLocalDir, Global.CurrentDirectory });
            var scope = py.CreateScope();
            try
            {
                var script = Encoding.UTF8.GetString(bts);
                // The script sees a MongoAccess variable in its scope.
                scope.SetVariable("MongoAccess", Global.Instance.Container.Resolve<Selvirio.Data.IMongoAccess>("ServerObj"));
                return py.Execute<IPrintLabelExtend>(script, scope);
            }
            catch (Exception ex)
            {
                // Script errors are logged and turned into a null helper.
                Logger.Error(ex);
                return null;
            }
        }

        protected override string GetQueryTableName(string domainNumber, string funcKey, XmlContainer cnfDoc, XmlNode queryNode)
        {
            // The query table name is the interfaceTag attribute of the query node.
            return cnfDoc.GetAttribute(queryNode, "interfaceTag").Value;
        }
    }
}

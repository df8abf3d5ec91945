/*
 * Supplies the anti-counterfeit label product's function tree, run-type descriptor, permission set
 * and per-function settings to its host. Function records are read from the "ServerObj" database,
 * which is resolved through the global Unity container. The tree is built only when the domain is
 * licensed for antifakeLabelModule, and it lists only functions under the serialLabelGroup node
 * whose stored type is the serial label document control. The run type reuses a function's stored
 * descriptor but swaps in a different control and controller. Settings come from the controller
 * named in that descriptor, for the logged-in user's domain.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;

using LabelCloud.Business;
using LabelCloud.Business.AppPlugs;
using LabelCloud.Business.Authentication;

using Selvirio.Business;
using Selvirio.Data;
using Selvirio.UI.Utils;
using Selvirio.Authentication;

using Microsoft.Practices.Unity;
using Selvirio.Common;

namespace LabelCloud.AppPlugs.PrintLabelApp
{
    /// <summary>
    /// 防伪产品应用相关函数
    /// </summary>
    public class AntifakeAppExpend : IAntifakeAppExpend
    {
        /// <summary>
        /// Backing cache for AppInstanceKey; it stays empty until the first successful lookup.
        /// </summary>
        private string appInstanceKey;
        /// <summary>
        /// 当前应用的实例号
        /// </summary>
        protected string AppInstanceKey
        {
            get
            {
                // A null or empty key is not cached, so each read runs the query again until it
                // returns a non-empty key; after that, the key of the active PrintLabelApp
                // instance is reused for this object's lifetime.
                if (!string.IsNullOrEmpty(appInstanceKey))
                    return appInstanceKey;
                var serverDb = Global.Instance.Container.Resolve<ISingleDbAccess>("ServerObj");
                appInstanceKey = (string)serverDb.ExecuteScalar
                    ("select FInstanceKey from t_appinstances where FAppKey = 'PrintLabelApp' and FIsActive=1");
                return appInstanceKey;
            }
        }

        /// <summary>
        /// 系统数据库实例对像(一般为ServerObj)
        /// </summary>
        protected ISingleDbAccess DbInstance
        {
            get
            {
                // Resolved from the container on every read rather than held in a field.
                return Global.Instance.Container.Resolve<ISingleDbAccess>("ServerObj");
            }
        }

        /// <summary>
        /// 当前登录用户的通行证
        /// </summary>
        protected Passport CurrPassport
        {
            get
            {
                // Null when the global store has no "Passport" entry or it holds another type;
                // GetFunctionalSetting needs it set.
                return Global.Instance["Passport"] as Passport;
            }
        }

        /// <summary>
        /// 获取防伪产品功能树结构
        /// </summary>
        /// <returns></returns>
        public IList<IgnoreCaseHashtable> GetAntiFakeSourceFunctional()
        {
            IModulePortal modulePortal = Global.Instance.Container.Resolve<IModulePortal>("ServerObj");
            string domainNumber = Global.Instance.GetDomainNumber();
            //第一步：获取授权有权限的模块，如果没有模块则返回空的功能列表
            IgnoreCaseHashtable searchModuleParam = new IgnoreCaseHashtable();
            searchModuleParam.Add("FModuleKey", "antifakeLabelModule");
            // Licence check: if the domain has no module row for antifakeLabelModule, the caller
            // gets an empty list rather than a group with no functions.
            if (modulePortal.GetModuleInfos(domainNumber, searchModuleParam).Rows.Count == 0)
                return new List<IgnoreCaseHashtable>();

            string groupKey = "serialLabelGroup";
            var groupNodeId = DbInstance.ExecuteScalar("select FRowID from t_functionalnode where FNumber like @gkey",
                                                new IgnoreCaseHashtable { { "@gkey", groupKey } });
            var funcDt = DbInstance.ExecuteTable("select FRowID,FNumber,FFullTypeName from t_functional where FNodeID=@nid order by FOrder",
                                                new IgnoreCaseHashtable { { "@nid", groupNodeId } });
            List<IgnoreCaseHashtable> functions = new List<IgnoreCaseHashtable>();
            foreach (DataRow row in funcDt.Rows)
            {
                // FFullTypeName holds a serialized descriptor; ConvertClassType parses it into a
                // key/value table whose "__typeName__" entry names the UI control.
                var typeString = Global.ConvertClassType(row.GetValue<string>("FFullTypeName"));
                // Only functions that open a serial label document are offered; other functions in
                // the group are skipped.
                if ("Selvirio.UI.SerialLabelDocumentControl, Selvirio.UI".Equals(typeString.GetString("__typeName__")))
                {
                    var key = row["FNumber"].ToString();
                    // Leaf entries carry type 1 and the enclosing group carries type 0; the
                    // caption is the localized text for the function number.
                    IgnoreCaseHashtable func = new IgnoreCaseHashtable
                    {
                        { "instanceKey",AppInstanceKey},
                        { "funcNum",key},
                        { "type",1},
                        { "caption",Global.SetLanguageForJson("",Global.GetLangAtClient(key))},
                    };
                    functions.Add(func);
                }
            }

            // The result is always a one-element list holding this group, with the matched
            // functions, possibly none, nested under "functions".
            IgnoreCaseHashtable group = new IgnoreCaseHashtable
            {
                { "groupKey",groupKey},
                { "type",0},
                { "caption",Global.SetLanguageForJson("",Global.GetLangAtClient(groupKey))},
                { "functions",functions}
            };
            return new List<IgnoreCaseHashtable> { group };   
        }

        /// <summary>
        /// 获得防伪产品功能类型
        /// </summary>
        /// <returns></returns>
        public string GetAntiFakeFunctionRunType(string funcNum)
        {
            var funcInfo = DbInstance.ExecuteDbRecord("select * from t_functional where FNumber like @num",
                                new IgnoreCaseHashtable { { "@num", funcNum } });
            var typeString = Global.ConvertClassType(funcInfo.GetString("FFullTypeName"));
            IgnoreCaseHashtable result = new IgnoreCaseHashtable();
            // Keeps every entry of the stored descriptor and drops only "__RAW__" before the table
            // is serialized again.
            result.CopyFrom(typeString);
            result.Remove("__RAW__");
            // For example, a function stored with SerialLabelDocumentControl and some other
            // controller comes back with its remaining entries unchanged, but pointing at the
            // anti-fake control and AntiFakeLabelController, with the original number kept in
            // "rawFuncNum".
            result["__typeName__"] = "Selvirio.UI.AntiFakeDocumentControl, Selvirio.UI";
            result["controller"] = "AntiFakeLabelController";
            result["rawFuncNum"] = funcNum;
            
            return Global.ConvertClassType(result);
        }

        /// <summary>
        /// 获得产品所提供功能的权限要求
        /// </summary>
        /// <param name="funcNum"></param>
        /// <returns></returns>
        public IgnoreCaseHashtable GetAntiFakePermission(string funcNum)
        {
            // The same permission table is returned for every funcNum.
            return Selvirio.Business.Constants.AntiFakeLabel_Permiession;
        }

        /// <summary>
        /// 获取相应功能的设置
        /// </summary>
        /// <param name="funcNum"></param>
        /// <returns></returns>
        public IgnoreCaseHashtable GetFunctionalSetting(string funcNum)
        {
            var funcInfo = DbInstance.ExecuteScalar("select FFullTypeName from t_functional where FNumber like @func",
                                new IgnoreCaseHashtable { { "@func", funcNum } });
            // The stored descriptor's "controller" entry is the container registration name of the
            // IPrintLabelController that owns this function's settings.
            string ctrlKey = Global.ConvertClassType((string)funcInfo).GetString("controller");
            var mgr = Global.Instance.Container.Resolve<IPrintLabelController>(ctrlKey);
            return mgr.GetFunctionSetting(CurrPassport.Properties.GetString("DomainNumber"), funcNum);
        }

        /// <summary>
        /// 获取防伪模块的入口KEY
        /// </summary>
        /// <returns></returns>
        public string GetAntiFakeModuleKey()
        {
            // The same module key that GetAntiFakeSourceFunctional checks the licence against.
            return "antifakeLabelModule";
        }
    }
}

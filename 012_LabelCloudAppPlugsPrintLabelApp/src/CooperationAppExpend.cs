/*
 * Exposes the print label app's collaboration features to the host: a function tree of serial
 * label sources, flags for which source and auto-post features are offered, a wizard for creating
 * a source, and run-type descriptors and permission sets for shared label and supplier label
 * functions. Function records come from the "ServerObj" database, which is resolved through the
 * global Unity container. Each run-type method parses the function's stored type descriptor,
 * rewrites it to open ShareLabelDocumentControl, and returns it serialized again. The supplier
 * descriptor and the settings lookup both read the domain number from the logged-in passport, so
 * they need a passport in the global store.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;

using LabelCloud.Business;
using LabelCloud.Business.AppPlugs;

using Selvirio.Business;
using Selvirio.Data;
using Selvirio.UI.Utils;
using Selvirio.Authentication;

using Microsoft.Practices.Unity;
using Selvirio.Common;

namespace LabelCloud.AppPlugs.PrintLabelApp
{
    /// <summary>
    /// 协作产品应用相关函数
    /// </summary>
    public class CooperationAppExpend : ICooperationAppExpend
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
                // A null or empty key is not cached, so the query for the active PrintLabelApp
                // instance repeats on each read until it yields a key.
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
                // Null when no Passport is stored; the supplier descriptor and settings lookup
                // both need it.
                return Global.Instance["Passport"] as Passport;
            }
        }

        #region 源文件（数据文件+模板文件） 相关方法

        /// <summary>
        /// 获取协作源（即数据文件+模板文件）模块的功能树结构
        /// </summary>
        /// <returns></returns>
        public IList<IgnoreCaseHashtable> GetParterSourceFunctional()
        {
            // Unlike the anti-fake tree, no module licence check is made here, so the group is
            // built for every domain.
            string groupKey = "serialLabelGroup";
            var serverDb = Global.Instance.Container.Resolve<ISingleDbAccess>("ServerObj");
            var groupNodeId = serverDb.ExecuteScalar("select FRowID from t_functionalnode where FNumber like 'serialLabelGroup'");
            var funcDt = serverDb.ExecuteTable("select FRowID,FNumber,FFullTypeName from t_functional where FNodeID=@nid order by FOrder",
                                                new IgnoreCaseHashtable { { "@nid", groupNodeId } });
            List<IgnoreCaseHashtable> functions = new List<IgnoreCaseHashtable>();
            foreach (DataRow row in funcDt.Rows)
            {
                // FFullTypeName is a serialized descriptor; only functions whose "__typeName__" is
                // the serial label document control become entries.
                var typeString = Global.ConvertClassType(row.GetValue<string>("FFullTypeName"));
                if ("Selvirio.UI.SerialLabelDocumentControl, Selvirio.UI".Equals(typeString.GetString("__typeName__")))
                {
                    var key = row["FNumber"].ToString();
                    // Leaf entries carry type 1 and the group carries type 0; captions are the
                    // localized text for each number.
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

            IgnoreCaseHashtable group = new IgnoreCaseHashtable
            {
                { "groupKey",groupKey},
                { "type",0},
                { "caption",Global.SetLanguageForJson("",Global.GetLangAtClient(groupKey))},
                { "functions",functions}
            };
            // The result is always one group, whose "functions" list may be empty.
            return new List<IgnoreCaseHashtable> { group };
        }
        
        /// <summary>
        /// 功能提供模块是否支持编辑源(即数据文件+模板文件功能)
        /// </summary>
        /// <returns></returns>
        public bool GetIsSuportEditSource()
        {
            return false;    //因源可方便生成各类打印模板，且现在无其它模块支持，故不再提供源编辑的功能;
        }
        
        /// <summary>
        /// 功能提供模块是否支持新增 源(即数据文件+模板文件功能)
        /// </summary>
        /// <returns></returns>
        public bool GetIsSuportNewSource()
        {
            return true;
        }
        
        /// <summary>
        /// 创建用于生成制作源的窗体
        /// </summary>
        /// <returns></returns>
        public Form CreateSourceWizardForm()
        {
            // The wizard is handed the fixed createSerialLabelFuncSerialLabel function record; the
            // form is returned without being shown, so the caller decides how to display it.
            var wiz = new Selvirio.UI.CreateSerialLabelWizardForm();
            wiz.FunctionalInfo = DbInstance.ExecuteDbRecord("select * from t_functional where FNumber='createSerialLabelFuncSerialLabel'");
            return wiz;
        }
        #endregion

        #region 自动过站设置相关方法
        /// <summary>
        /// 是否支持过站配置
        /// </summary>
        /// <returns></returns>
        public bool GetIsSuportAutoPostExconfig()
        {
            //方法停用，因为现有的功能中 协作产品已不具备相关功能了;
            return false;
        }

        /// <summary>
        /// 创建过站设置控件
        /// </summary>
        /// <returns></returns>
        public System.Windows.Forms.UserControl CreateAutoPostExconfigControl()
        {
            // Matches GetIsSuportAutoPostExconfig returning false, so callers are expected to
            // check that flag before calling here.
            throw new NotSupportedException();
        }
        #endregion

        #region 标签数据相关方法
        /// <summary>
        /// 获得标签数据功能类型
        /// </summary>
        /// <returns></returns>
        public string GetMyLabelFunctionalRunType(string funcNum)
        {
            var serverDb = Global.Instance.Container.Resolve<ISingleDbAccess>("ServerObj");
            var funcInfo = serverDb.ExecuteDbRecord("select * from t_functional where FNumber like @num",
                                new IgnoreCaseHashtable { { "@num", funcNum } });
            var typeString = Global.ConvertClassType(funcInfo.GetString("FFullTypeName"));
            IgnoreCaseHashtable result = new IgnoreCaseHashtable();
            // Starts from a full copy of the stored descriptor, dropping only "__RAW__", so
            // entries such as "controller" pass through unchanged.
            result.CopyFrom(typeString);
            result.Remove("__RAW__");
            result["__typeName__"] = "Selvirio.UI.ShareLabelDocumentControl, Selvirio.UI";
            result["funcNum"] = funcNum;
            result["cacheName"] = typeString["cacheName"];
            // A descriptor's own settingKey wins; otherwise the function's row Guid is used, so a
            // descriptor without settingKey gets the FRowID of its t_functional row.
            if (!result.ContainsKey("settingKey"))
                result["settingKey"] = funcInfo.GetValue<Guid>("FRowID");
            return Global.ConvertClassType(result);
        }

        /// <summary>
        /// 获得产品所提供功能的权限要求
        /// </summary>
        /// <param name="funcNum"></param>
        /// <returns></returns>
        public IgnoreCaseHashtable GetMyLabelFunctionalPermiession(string funcNum)
        {
            return Selvirio.Business.Constants.ShareLabel_Permiession;
        }
        #endregion

        #region 供应商相关方法

        /// <summary>
        /// 获得供应商标签功能类型
        /// </summary>
        /// <returns></returns>
        public string GetSupplierFunctionalRunType(string funcNum)
        {
            var serverDb = Global.Instance.Container.Resolve<ISingleDbAccess>("ServerObj");
            var funcInfo = serverDb.ExecuteDbRecord("select * from t_functional where FNumber like @num",
                                     new IgnoreCaseHashtable { { "@num", funcNum } });
            var typeString = Global.ConvertClassType(funcInfo.GetString("FFullTypeName"));
            // Only SerialLabelController is accepted below; any other controller name ends in
            // NotSupportedException.
            string ctrlKey = typeString.GetString("controller");

            //获取目标域
            string targetDomain = CurrPassport.Properties.GetString("DomainNumber");
            //业务标签只能由供应商创建，因此storeProvider是partnerWriter, queryieProvider是partnerReader
            var typeStr = new IgnoreCaseHashtable
            {
                { "__typeName__","Selvirio.UI.ShareLabelDocumentControl, Selvirio.UI"},
                { "controller",ctrlKey},
                { "queryProvider","partnerReader"}, {"targetDomain",targetDomain},
                { "funcNum",funcNum},
                { "cacheName",typeString.GetString("cacheName")},
                { "configFile",typeString.GetString("configFile")}
            };
            // Same fallback as for shared labels: the descriptor's settingKey if present,
            // otherwise the function's FRowID.
            typeStr["settingKey"] = typeString.ContainsKey("settingKey") ? typeString["settingKey"] : funcInfo["FRowID"];
            if (ctrlKey.Equals("SerialLabelController"))
            {
                // The writer is paired with the "partnerReader" query provider set above.
                typeStr["storeProvider"] = "partnerWriter";
            }
            else
                throw new NotSupportedException("controller:" + ctrlKey);
            // Unlike GetMyLabelFunctionalRunType, this builds a new descriptor from selected
            // entries, so any other entries in the stored descriptor are not carried over.
            return Global.ConvertClassType(typeStr);
        }

        /// <summary>
        /// 获得产品所提供功能的权限要求
        /// </summary>
        /// <param name="funcNum"></param>
        /// <returns></returns>
        public IgnoreCaseHashtable GetSupplierFunctionalPermiession(string funcNum)
        {
            // The same supplier permission table is returned for every funcNum.
            return Selvirio.Business.Constants.SupplierLabel_Permission;
        }
        #endregion

        /// <summary>
        /// 获取相应功能的设置
        /// </summary>
        /// <param name="funcNum"></param>
        /// <returns></returns>
        public IgnoreCaseHashtable GetFunctionalSetting(string funcNum)
        {
            var funcInfo = DbInstance.ExecuteScalar("select FFullTypeName from t_functional where FNumber like @func",
                                new IgnoreCaseHashtable { { "@func", funcNum } });
            // The "controller" entry of the stored descriptor is the container registration name
            // of the IPrintLabelController that serves this function's settings.
            string ctrlKey = Global.ConvertClassType((string)funcInfo).GetString("controller");
            var mgr = Global.Instance.Container.Resolve<IPrintLabelController>(ctrlKey);
            // Settings are scoped to the domain number in the current passport.
            return mgr.GetFunctionSetting(CurrPassport.Properties.GetString("DomainNumber"), funcNum);
        }
    }
}

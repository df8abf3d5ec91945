/*
 * Exposes an app's label-generation functional points to the anti-counterfeit module, and turns
 * one of those points into an anti-counterfeit run configuration. GetAntiFakeSourceFunctional
 * reads the functional node given by SerialLabelNodeId and lists the points under it whose type
 * string starts with MakingControlTypeStr. It wraps them in one group entry.
 * GetAntiFakeFunctionRunType rewrites a point's stored type settings so that it runs under
 * AntifakeControlTypeStr, and keeps the source number in rawFuncNum. GetFunctionalSetting loads
 * the point and the app instance row, then hands them to a making or share controller to build the
 * settings.
 */
using Selvirio.Authentication;
using Selvirio.Business;
using Selvirio.Common;
using Selvirio.Data;
using LabelCloud.Business;
using LabelCloud.Business.AppPlugs;
using Microsoft.Practices.Unity;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;

namespace Selvirio.LabelCloudApp.KingdeeCommon
{
    /// <summary>
    /// 金蝶防伪管理扩张基类
    /// </summary>
    public abstract class KdAntifakeAppExpendBase : IAntifakeAppExpend
    {
        /// <summary>
        /// 应用Key
        /// </summary>
        protected abstract string AppInstanceKey { get; }

        /// <summary>
        /// 打印生成控制器的Type字符串
        /// </summary>
        protected abstract string MakingControlTypeStr { get; }

        /// <summary>
        /// 防伪打印生成控制器Type字符串
        /// </summary>
        protected abstract string AntifakeControlTypeStr { get; }

        /// <summary>
        /// 串码标签组Key
        /// </summary>
        protected abstract Guid SerialLabelNodeId { get; }

        /// <summary>
        /// 获取防伪模块Id
        /// </summary>
        /// <returns></returns>
        public abstract string GetAntiFakeModuleKey();

        /// <summary>
        /// 获取防伪可用功能点
        /// </summary>
        /// <returns></returns>
        public System.Collections.Generic.IList<IgnoreCaseHashtable> GetAntiFakeSourceFunctional()
        {
            // The data access object is resolved from the container under the name "ServerObj" on
            // every call; each method here resolves its own.
            ISingleDbAccess dao = Global.Instance.Container.Resolve<ISingleDbAccess>("ServerObj");
            string sql1 = "select * from t_functionalNode where FRowID=@rk";
            IgnoreCaseHashtable pars = new IgnoreCaseHashtable {{"@rk", this.SerialLabelNodeId}};
            IgnoreCaseHashtable no = dao.ExecuteDbRecord(sql1, pars);
            List<IgnoreCaseHashtable> lst = new List<IgnoreCaseHashtable>();
            // The node's own FRowID is read back from the record and used as the parent id in the
            // functional query below.
            Guid rk = no.GetValue<Guid>("FRowID");
            string sql2 = "select FRowID,FNumber,FFullTypeName from t_functional where FNodeID=@nid and FFullTypeName like @serType order by FOrder";
            // The LIKE pattern is the type string followed by "|%". Only rows whose FFullTypeName
            // starts with that string and a pipe match: "A.B" matches "A.B|x" but not "A.BC|x".
            IgnoreCaseHashtable pars2 = new IgnoreCaseHashtable {{"@nid", rk}, {"@serType", this.MakingControlTypeStr+"|%"}};
            DataTable all = dao.ExecuteTable(sql2, pars2);
            List<IgnoreCaseHashtable> fs = new List<IgnoreCaseHashtable>();
            // Each matching row, in FOrder, becomes a function entry of type 1 with this instance
            // key, its number, and a caption looked up by that number.
            foreach (DataRow dr in all.Rows)
            {
                string fnum = dr["FNumber"].ToString();
                IgnoreCaseHashtable ht = new IgnoreCaseHashtable
                {
                    {"instanceKey", this.AppInstanceKey},
                    {"funcNum", fnum},
                    {"type", 1},
                    {"caption", Global.SetLanguageForJson("", Global.GetLangAtClient(fnum))}
                };
                fs.Add(ht);
            }
            // When no point matches, an empty list is returned rather than a group with no
            // functions.
            if (fs.Count == 0) return lst;
            string gn = no.GetValue<string>("FNumber");
            // The single group entry has type 0 and holds the function entries under "functions",
            // so the result has at most one group.
            IgnoreCaseHashtable root = new IgnoreCaseHashtable
            {
                {"groupKey", gn},
                {"type", 0},
                {"caption", Global.SetLanguageForJson("", Global.GetLangAtClient(gn))},
                {"functions", fs}
            };
            lst.Add(root);
            return lst;
        }

        /// <summary>
        /// 获取应用实例打印配置信息
        /// </summary>
        /// <param name="funcNum"></param>
        /// <returns></returns>
        public string GetAntiFakeFunctionRunType(string funcNum)
        {
            ISingleDbAccess dao = Global.Instance.Container.Resolve<ISingleDbAccess>("ServerObj");
            // funcNum is compared with LIKE, so any % or _ inside it acts as a wildcard.
            string sql = "select FRowID, FNumber, FFullTypeName from t_functional where FNumber like @fn";
            IgnoreCaseHashtable pars = new IgnoreCaseHashtable()
            {
                {"@fn", funcNum}
            };
            IgnoreCaseHashtable func = dao.ExecuteDbRecord(sql, pars);
            // The stored type string is parsed into a settings table, edited below, and converted
            // back to a string on return.
            IgnoreCaseHashtable settings = Global.ConvertClassType(func.GetString("FFullTypeName"));
            settings.Remove("__RAW__"); //清除旧版数据,避免生成类型不对
            settings["__typeName__"] = this.AntifakeControlTypeStr; //重新赋值Type
            // rawFuncNum keeps the source point's number; KdAntifakeLabelController.AppInstaceKey
            // looks for this key to find the source instance.
            settings["rawFuncNum"] = func["FNumber"];
            return Global.ConvertClassType(settings);
        }

        /// <summary>
        /// 获取应用实例权限信息
        /// </summary>
        /// <param name="funcNum"></param>
        /// <returns></returns>
        public IgnoreCaseHashtable GetAntiFakePermission(string funcNum)
        {
            // The same shared permission table is returned whatever funcNum is.
            return Selvirio.Business.Constants.AntiFakeLabel_Permiession;
        }

        /// <summary>
        /// 获取订单打印流程配置信息
        /// </summary>
        /// <param name="funcNum"></param>
        /// <returns></returns>
        public virtual IgnoreCaseHashtable GetFunctionalSetting(string funcNum)
        {
            ISingleDbAccess dao = Global.Instance.Container.Resolve<ISingleDbAccess>("ServerObj");

            string sql = "select * from t_functional where FNumber like @num";
            IgnoreCaseHashtable pars = new IgnoreCaseHashtable()
            {
                {"@num", funcNum}
            };
            IgnoreCaseHashtable functional = dao.ExecuteDbRecord(sql, pars);
            // FunctionRunArgs is parsed from FFullTypeName; the controllers later read configFile
            // and targetDomain from it.
            functional["FunctionRunArgs"] = Global.ConvertClassType(functional.GetString("FFullTypeName"));

            // The instance row is looked up by this class's AppInstanceKey, not by the instance
            // that owns the functional point.
            string sql2 = "select * from t_appinstances where FInstanceKey=@fkey";
            IgnoreCaseHashtable pars2 = new IgnoreCaseHashtable()
            {
                {"@fkey", AppInstanceKey}
            };
            IgnoreCaseHashtable app = dao.ExecuteDbRecord(sql2, pars2);
            KdMakingLabelController controller;
            // A number such as "X_Share" gets a KdShareLabelController, which derives from
            // KdMakingLabelController; any other number gets the plain making controller.
            if (!funcNum.EndsWith("_Share"))
            {
                controller = new KdMakingLabelController()
                {
                    AppInstanceInfo = app,
                    FunctionalInfo = functional
                };
            }
            else
            {
                controller = new KdShareLabelController()
                {
                    AppInstanceInfo = app,
                    FunctionalInfo = functional
                };
            }
            // The domain number comes from the Passport stored in Global.Instance; the cast throws
            // if that entry holds another type.
            string domainNumber =
                    ((Passport) Global.Instance["Passport"]).Properties.GetString("DomainNumber");
            return controller.GetFunctionSetting(domainNumber, funcNum);
        }
    }
}

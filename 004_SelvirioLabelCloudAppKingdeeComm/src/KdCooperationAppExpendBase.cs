/*
 * Wraps one serial-label functional node and the functionals under it for the cooperation-app
 * host, with subclasses supplying the instance key, the node id and the control type strings.
 * GetParterSourceFunctional reads the node row, then the node's functionals whose FFullTypeName
 * begins with MakingControlTypeStr plus "|", ordered by FOrder, and returns them inside a single
 * group. The two run-type methods look up a functional by number and parse its FFullTypeName with
 * Global.ConvertClassType into a table. They overwrite the type name, funcNum and cache name, add
 * a settingKey if none is set, and convert the table back to a string. The permission methods
 * return fixed maps of action name to permission key. Database access is resolved from the Unity
 * container under the name "ServerObj" on every call.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using LabelCloud.Business.AppPlugs;
using Selvirio.Common;
using Selvirio.Data;
using Selvirio.UI.Utils;
using Microsoft.Practices.Unity;

namespace Selvirio.LabelCloudApp.KingdeeCommon
{
    public abstract class KdCooperationAppExpendBase : ICooperationAppExpend
    {
        #region 属性
        /// <summary>
        /// Written as instanceKey into each functional entry and as appInstanceKey into the
        /// supplier run type.
        /// </summary>
        protected abstract string AppInstanceKey { get; }
        /// <summary>
        /// FRowID of the t_functionalNode row that GetParterSourceFunctional starts from.
        /// </summary>
        protected abstract Guid SerialLabelNodeId { get; }
        /// <summary>
        /// Type prefix matched against FFullTypeName up to its '|' separator to pick the
        /// functionals listed in the group.
        /// </summary>
        protected abstract string MakingControlTypeStr { get; }
        /// <summary>
        /// Written as __typeName__ into both run-type strings, replacing the type named in the
        /// stored FFullTypeName.
        /// </summary>
        protected abstract string ShareLabelControlTypeStr { get; }
        public abstract IgnoreCaseHashtable GetFunctionalSetting(string funcNum);
        #endregion

        #region ICooperationAppExpend 成员
        public IList<IgnoreCaseHashtable> GetParterSourceFunctional()
        {
            ISingleDbAccess dbAccess = Global.Instance.Container.Resolve<ISingleDbAccess>("ServerObj");
            string sql = "select * from t_functionalNode where FRowID=@rk";
            IgnoreCaseHashtable parms = new IgnoreCaseHashtable();
            parms.Add("@rk", SerialLabelNodeId);
            IgnoreCaseHashtable record = dbAccess.ExecuteDbRecord(sql, parms);
            List<IgnoreCaseHashtable> result = new List<IgnoreCaseHashtable>();
            // The node id is taken from the fetched row and reused as the FNodeID filter for the
            // child functionals.
            Guid nodeId = record.GetValue<Guid>("FRowID");
            string sql1 = "select FRowID,FNumber,FFullTypeName from t_functional where FNodeID=@nid and FFullTypeName like @serType order by FOrder";
            IgnoreCaseHashtable parms1 = new IgnoreCaseHashtable();
            parms1.Add("@nid", nodeId);
            // Example: a prefix of A.B gives the pattern "A.B|%", which matches "A.B|x" but not
            // "A.BC|x".
            parms1.Add("@serType", MakingControlTypeStr + "|%");
            DataTable nodeData = dbAccess.ExecuteTable(sql1, parms1);
            List<IgnoreCaseHashtable> functions = new List<IgnoreCaseHashtable>();
            foreach (DataRow dr in nodeData.Rows)
            {
                string fNumber = dr["FNumber"].ToString();
                IgnoreCaseHashtable function = new IgnoreCaseHashtable();
                function.Add("instanceKey", AppInstanceKey);
                function.Add("funcNum", fNumber);
                // type 1 marks a function entry, and the enclosing group uses type 0.
                function.Add("type", 1);
                // The caption is the client-language text looked up by the functional number,
                // wrapped as language JSON.
                function.Add("caption", Global.SetLanguageForJson("", Global.GetLangAtClient(fNumber)));
                functions.Add(function);
            }
            // With no matching functionals the list stays empty, so no empty group is returned.
            if (functions.Count == 0)
            {
                return result;
            }
            // The group key and its caption both come from the node's FNumber.
            string resGroupCaption = record.GetValue<string>("FNumber");
            IgnoreCaseHashtable group = new IgnoreCaseHashtable();
            group.Add("groupKey", resGroupCaption);
            group.Add("type", 0);
            group.Add("caption", Global.SetLanguageForJson("", Global.GetLangAtClient(resGroupCaption)));
            group.Add("functions", functions);
            result.Add(group);
            return result;
        }

        public bool GetIsSuportEditSource()
        {
            return true;
        }

        /// <summary>
        /// A subclass that returns true here must also override CreateSourceWizardForm, because the
        /// base version throws NotSupportedException.
        /// </summary>
        public virtual bool GetIsSuportNewSource()
        {
            return false;
        }

        public virtual Form CreateSourceWizardForm()
        {
            throw new NotSupportedException();
        }

        public virtual bool GetIsSuportAutoPostExconfig()
        {
            return true;
        }

        public virtual System.Windows.Forms.UserControl CreateAutoPostExconfigControl()
        {
            return new KdAutoPostExconfigControl();
        }

        public string GetMyLabelFunctionalRunType(string funcNum)
        {
            ISingleDbAccess dbAccess = Global.Instance.Container.Resolve<ISingleDbAccess>("ServerObj");
            string sql = "select FRowID, FNumber, FFullTypeName from t_functional where FNumber like @fn";
            IgnoreCaseHashtable parms = new IgnoreCaseHashtable();
            parms.Add("@fn", funcNum);
            var dbrecord = dbAccess.ExecuteDbRecord(sql, parms);
            // The stored type string is parsed into a table so that single keys can be replaced
            // before it is rebuilt into a string.
            var result = Global.ConvertClassType(dbrecord.GetString("FFullTypeName"));
            // __RAW__ is removed so that it is not passed into the rebuilt type string.
            result.Remove("__RAW__");
            result["__typeName__"] = ShareLabelControlTypeStr;
            result["funcNum"] = dbrecord["FNumber"];
            // Example: functional F01 gives cacheName "F01_cache".
            result["cacheName"] = string.Format("{0}_cache", dbrecord["FNumber"]);
            // A settingKey already in the stored type is kept; otherwise the functional's row id
            // is used.
            if(!result.ContainsKey("settingKey"))
                result["settingKey"] = dbrecord.GetValue<Guid>("FRowID");
            return Global.ConvertClassType(result);
        }

        /// <summary>
        /// funcNum is not read, so every functional gets the same nine action-to-permission
        /// entries.
        /// </summary>
        public IgnoreCaseHashtable GetMyLabelFunctionalPermiession(string funcNum)
        {
            IgnoreCaseHashtable result = new IgnoreCaseHashtable();
            result.Add("Append", "Global_SerialLabelPermission_Append");
            result.Add("CodeRule", "Global_SerialLabelPermission_CodeRule");
            result.Add("ExportSource", "Global_SerialLabelPermission_ExportSource");
            result.Add("NewShareData", "Global_SerialLabelPermission_ShareData");
            result.Add("UnShareData", "Global_SerialLabelPermission_UnShareData");
            result.Add("Print", "Global_SerialLabelPermission_Print");
            result.Add("ExportLable", "Global_SerialLabelPermission_ExportLable");
            result.Add("BlankOutLabel", "Global_SerialLabelPermission_BlankOutLabel");
            result.Add("DeleteLabel", "Global_SerialLabelPermission_DeleteLabel");
            return result;
        }

        /// <summary>
        /// Same steps as GetMyLabelFunctionalRunType, plus the current domain as targetDomain and
        /// the app instance key. The cache suffix here is "_Cache", so F01 gives "F01_Cache".
        /// </summary>
        public string GetSupplierFunctionalRunType(string funcNum)
        {
            ISingleDbAccess dbAccess = Global.Instance.Container.Resolve<ISingleDbAccess>("ServerObj");
            string sql = "select FRowID, FNumber, FFullTypeName from t_functional where FNumber like @fn";
            IgnoreCaseHashtable parms = new IgnoreCaseHashtable();
            parms.Add("@fn", funcNum);
            var dbrecord = dbAccess.ExecuteDbRecord(sql, parms);
            var result = Global.ConvertClassType(dbrecord.GetString("FFullTypeName"));
            result.Remove("__RAW__");
            result["__typeName__"] = ShareLabelControlTypeStr;
            result["funcNum"] = dbrecord["FNumber"];
            var domainNum = GlobalExtensions.GetDomainNumber(Global.Instance);
            result["targetDomain"] = domainNum;
            result["appInstanceKey"] = AppInstanceKey;
            result["cacheName"] = string.Format("{0}_Cache", dbrecord["FNumber"]);
            if (!result.ContainsKey("settingKey"))
                result["settingKey"] = dbrecord.GetValue<Guid>("FRowID");
            return Global.ConvertClassType(result);
        }

        /// <summary>
        /// Supplier variant: five entries, including LabelFolder, which the my-label map does not
        /// have.
        /// </summary>
        public IgnoreCaseHashtable GetSupplierFunctionalPermiession(string funcNum)
        {
            IgnoreCaseHashtable result = new IgnoreCaseHashtable();
            result.Add("Append", "Global_SerialLabelPermission_Append");
            result.Add("ExportSource", "Global_SerialLabelPermission_ExportSource");
            result.Add("LabelFolder", "Global_SerialLabelPermission_LabelFolder");
            result.Add("ExportLable", "Global_SerialLabelPermission_ExportLable");
            result.Add("BlankOutLabel", "Global_SerialLabelPermission_BlankOutLabel");
            return result;
        }
        #endregion

    }
}

// Stand-in for the LabelCloud server's app store (IAppStore): the domain's app instances are rows of
// t_appinstances (FInstanceKey, FRowId, FAppKey, FVersion, FCaption, FIsActive, FIsEnable, FOrderIndex); a function names its
// instance by the instance's FRowId (t_functional.FInstanceId).
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using LabelCloud.Business.AppPlugs;
using Selvirio.Common;

namespace LabelCloud.Server
{
    public class AppStore : IAppStore
    {
        private static readonly string[] Columns = { "FInstanceKey", "FRowId", "FAppKey", "FVersion", "FCaption", "FIsActive", "FIsEnable", "FOrderIndex" };
        private readonly ServerData data;

        public AppStore(ServerData data)
        {
            this.data = data;
        }

        /// <summary>The instances whose fields equal the filter's (field names as the table's columns).</summary>
        public DataTable GetAppList(string domainNumber, IgnoreCaseHashtable filter)
        {
            var arguments = new IgnoreCaseHashtable { { "@domain", domainNumber } };
            var where = "FDomainNumber = @domain";
            foreach (var item in filter ?? new IgnoreCaseHashtable())
            {
                var column = Columns.FirstOrDefault(c => c.Equals(item.Key, StringComparison.OrdinalIgnoreCase))
                    ?? throw new SelvirioException("应用列表没有字段 " + item.Key);
                where += " and " + column + " = @" + column;
                arguments["@" + column] = item.Value is bool flag ? (flag ? 1 : 0) : item.Value;
            }
            var table = data.Db.ExecuteTable("select " + string.Join(", ", Columns) + " from t_appinstances where " + where + " order by FOrderIndex", arguments);
            table.TableName = "AppList";
            return table;
        }

        /// <summary>The instance a function of the domain belongs to (its FInstanceId), null when none.</summary>
        public IgnoreCaseHashtable GetAppDetailByFunctional(string domainNumber, string functionalKey)
        {
            return data.Db.ExecuteDbRecord("select " + string.Join(", ", Columns) + " from t_appinstances where FDomainNumber = @domain" +
                " and FRowId = (select FInstanceId from t_functional where FNumber = @number)",
                new IgnoreCaseHashtable { { "@domain", domainNumber }, { "@number", functionalKey } });
        }

        public void ReleaseAppPackage(string appKey, string version) { throw new NotSupportedException(); }
        public string InstallApp(string domainNumber, string appKey, string version) { throw new NotSupportedException(); }
        public void UninstallApp(string domainNumber, string appKey, string version) { throw new NotSupportedException(); }
        public void SetActiveAppVersion(string domainNumber, string appKey, string version) { throw new NotSupportedException(); }
        public void EnableApp(string domainNumber, string instanceKey) { throw new NotSupportedException(); }
        public void DisableApp(string domainNumber, string instanceKey) { throw new NotSupportedException(); }
        public void UpdateAppOrderIndex(string domainNumber, IList<string> sortAppKeys) { throw new NotSupportedException(); }
        public IgnoreCaseHashtable GetAppDetail(string domainNumber, string appKey, string version) { throw new NotSupportedException(); }
        public IList<IgnoreCaseHashtable> GetPrintTemplateList(int limitCount) { throw new NotSupportedException(); }
        public IgnoreCaseHashtable GetPrintTemplateDetail(string templateKey) { throw new NotSupportedException(); }
        public byte[] DownloadPrintTemplate(string templateKey) { throw new NotSupportedException(); }
    }
}

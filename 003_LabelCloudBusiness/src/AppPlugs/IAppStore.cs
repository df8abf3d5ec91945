/*
 * Declares the app store: it releases app packages by key and version, installs and uninstalls
 * apps, switches their active version, enables, disables and orders them per domain, reads app
 * lists and details, and lists and downloads print templates.
 */
namespace LabelCloud.Business.AppPlugs
{
    using Selvirio.Common;

    using System.Collections.Generic;
    using System.Data;

    public interface IAppStore
    {
        void ReleaseAppPackage(string appKey, string version);

        string InstallApp(string domainNumber, string appKey, string version);

        void UninstallApp(string domainNumber, string appKey, string version);

        void SetActiveAppVersion(string domainNumber, string appKey, string version);

        void EnableApp(string domainNumber, string instanceKey);

        void DisableApp(string domainNumber, string instanceKey);

        void UpdateAppOrderIndex(string domainNumber, IList<string> sortAppKeys);

        /// <summary>
        /// AppExpendLoader filters with FIsActive and optionally FAppKey, and reads the FAppKey and
        /// FInstanceKey columns of each returned row.
        /// </summary>
        DataTable GetAppList(string domainNumber, IgnoreCaseHashtable filter);

        IgnoreCaseHashtable GetAppDetail(string domainNumber, string appKey, string version);

        IgnoreCaseHashtable GetAppDetailByFunctional(string domainNumber, string functionalKey);

        IList<IgnoreCaseHashtable> GetPrintTemplateList(int limitCount);

        IgnoreCaseHashtable GetPrintTemplateDetail(string templateKey);

        byte[] DownloadPrintTemplate(string templateKey);
    }
}

using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Windows.Forms;
using LabelCloud.Business.AppPlugs;
using NUnit.Framework;
using Selvirio.Common;
using Unity;

namespace LabelCloud.Business.Tests
{
    [TestFixture]
    public class AppExpendLoaderTests
    {
        const string AppKey = "K3WiseApp";

        FakeAppStore store;
        FakeAppServicePortal portal;

        [SetUp]
        public void SetUp()
        {
            // The container returned here is the one the loader is expected to look up the
            // services in, under the name "ServerObj".
            var container = TestEnv.NewContainer("D01");
            store = new FakeAppStore();
            portal = new FakeAppServicePortal();
            container.RegisterInstance<IAppStore>("ServerObj", store);
            container.RegisterInstance<IAppServicePortal>("ServerObj", portal);
            // The row is { FAppKey, FInstanceKey }, matching the columns GetAppList builds; inst-1
            // is also the prefix of the file key the tests set.
            store.Apps.Add(new[] { AppKey, "inst-1" });
        }

        /// <summary>
        /// Builds appInfo XML from alternating key and type full name arguments and appends the
        /// test assembly name so each type can be loaded from here. The i + 1 &lt; Length bound
        /// drops an unpaired last argument; for example, three strings give one addExtend element.
        /// </summary>
        static string AppInfo(params string[] extends)
        {
            var xml = new StringBuilder("<appInfo><extends>");
            for (int i = 0; i + 1 < extends.Length; i += 2)
            {
                xml.AppendFormat("<addExtend key=\"{0}\" typeFullname=\"{1}, LabelCloud.Business.Tests\" />", extends[i], extends[i + 1]);
            }
            return xml.Append("</extends></appInfo>").ToString();
        }

        [Test]
        public void Reload_RegistersTheNamedExtensionsUnderTheAppKey_AndSkipsAnUnknownKey()
        {
            portal.Files["inst-1/appInfo.xml"] = AppInfo(
                "appClientHook", typeof(HookExpend).FullName,
                "cooperationApp", typeof(CooperationExpend).FullName,
                "antifakeApp", typeof(AntifakeExpend).FullName,
                "notifyDecoder", typeof(HookExpend).FullName);

            // Reload with no key is expected to read every listed app for the container's domain,
            // which the next line checks is D01.
            AppExpendLoader.Instance.Reload();

            Assert.AreEqual("D01", store.LastDomain);
            Assert.IsInstanceOf<HookExpend>(AppExpendLoader.Instance.GetClientHookExpend(AppKey));
            Assert.IsInstanceOf<CooperationExpend>(AppExpendLoader.Instance.GetCooperactionExpend(AppKey));
            Assert.IsInstanceOf<AntifakeExpend>(AppExpendLoader.Instance.GetAntifakeExpend(AppKey));
            // Each list holds one entry because only one app is listed and each kind is named
            // once.
            Assert.AreEqual(1, AppExpendLoader.Instance.GetClientHookExpends().Count);
            Assert.AreEqual(1, AppExpendLoader.Instance.GetCooperactionExpends().Count);
            Assert.AreEqual(1, AppExpendLoader.Instance.GetAntifakeExpends().Count);
            // "notifyDecoder" is none of the three kinds: nothing else is registered for it.
            Assert.AreEqual(1, CountRegistrations(typeof(IAppClientHookExpend)));
        }

        [Test]
        public void ReloadOfOneApp_DropsAnExtensionItsAppInfoNoLongerNames_AndSkipsUnresolvableTypes()
        {
            portal.Files["inst-1/appInfo.xml"] = AppInfo(
                "appClientHook", typeof(HookExpend).FullName,
                "antifakeApp", typeof(AntifakeExpend).FullName);
            AppExpendLoader.Instance.Reload();
            Assert.AreEqual(1, AppExpendLoader.Instance.GetAntifakeExpends().Count);

            portal.Files["inst-1/appInfo.xml"] = AppInfo(
                "appClientHook", typeof(HookExpend).FullName,
                "antifakeApp", "LabelCloud.Business.Tests.NoSuchExpend");
            // Reload(AppKey) asks the store only for this app, checked through the FAppKey filter.
            // It must also replace the app's earlier registrations, so the antifake list drops to
            // zero instead of keeping the old AntifakeExpend.
            AppExpendLoader.Instance.Reload(AppKey);

            Assert.AreEqual(AppKey, store.LastFilter.GetString("FAppKey"));
            Assert.AreEqual(1, AppExpendLoader.Instance.GetClientHookExpends().Count);
            Assert.AreEqual(0, AppExpendLoader.Instance.GetAntifakeExpends().Count);
        }

        /// <summary>
        /// Scans every container registration, named or not, reading Global.Instance.Container
        /// rather than the local container from SetUp.
        /// </summary>
        static int CountRegistrations(Type type)
        {
            int count = 0;
            foreach (var registration in Global.Instance.Container.Registrations)
            {
                if (registration.RegisteredType == type)
                {
                    count++;
                }
            }
            return count;
        }
    }

    public class HookExpend : IAppClientHookExpend
    {
        public void OnFocusChannelChanged(IgnoreCaseHashtable channelInfo, IgnoreCaseHashtable appPlugInfo) { }
    }

    public class AntifakeExpend : IAntifakeAppExpend
    {
        public IList<IgnoreCaseHashtable> GetAntiFakeSourceFunctional() => new List<IgnoreCaseHashtable>();
        public string GetAntiFakeFunctionRunType(string funcNum) => "";
        public string GetAntiFakeModuleKey() => "";
        public IgnoreCaseHashtable GetAntiFakePermission(string funcNum) => null;
        public IgnoreCaseHashtable GetFunctionalSetting(string funcNum) => null;
    }

    public class CooperationExpend : ICooperationAppExpend
    {
        public IList<IgnoreCaseHashtable> GetParterSourceFunctional() => new List<IgnoreCaseHashtable>();
        public bool GetIsSuportEditSource() => false;
        public bool GetIsSuportNewSource() => false;
        public Form CreateSourceWizardForm() => null;
        public bool GetIsSuportAutoPostExconfig() => false;
        public UserControl CreateAutoPostExconfigControl() => null;
        public IgnoreCaseHashtable GetFunctionalSetting(string funcNum) => null;
        public string GetMyLabelFunctionalRunType(string funcNum) => "";
        public IgnoreCaseHashtable GetMyLabelFunctionalPermiession(string funcNum) => null;
        public string GetSupplierFunctionalRunType(string funcNum) => "";
        public IgnoreCaseHashtable GetSupplierFunctionalPermiession(string funcNum) => null;
    }

    /// <summary>The server's app list: rows of (FAppKey, FInstanceKey), filtered by FAppKey when asked.</summary>
    class FakeAppStore : IAppStore
    {
        /// <summary>
        /// Each entry is { FAppKey, FInstanceKey }; index 0 is what the filter is compared with.
        /// </summary>
        public readonly List<string[]> Apps = new List<string[]>();
        /// <summary>
        /// These two fields hold the arguments of the latest GetAppList call so tests can check
        /// what the loader sent.
        /// </summary>
        public string LastDomain;
        public IgnoreCaseHashtable LastFilter;

        public DataTable GetAppList(string domainNumber, IgnoreCaseHashtable filter)
        {
            LastDomain = domainNumber;
            LastFilter = filter;
            var table = new DataTable();
            table.Columns.Add("FAppKey", typeof(string));
            table.Columns.Add("FInstanceKey", typeof(string));
            foreach (var app in Apps)
            {
                // With no FAppKey in the filter every app is returned; otherwise only apps whose
                // key equals it exactly, since == compares strings ordinally and case-sensitively.
                if (!filter.ContainsKey("FAppKey") || filter.GetString("FAppKey") == app[0])
                {
                    table.Rows.Add(app[0], app[1]);
                }
            }
            return table;
        }

        public void ReleaseAppPackage(string appKey, string version) => throw new NotSupportedException();
        public string InstallApp(string domainNumber, string appKey, string version) => throw new NotSupportedException();
        public void UninstallApp(string domainNumber, string appKey, string version) => throw new NotSupportedException();
        public void SetActiveAppVersion(string domainNumber, string appKey, string version) => throw new NotSupportedException();
        public void EnableApp(string domainNumber, string instanceKey) => throw new NotSupportedException();
        public void DisableApp(string domainNumber, string instanceKey) => throw new NotSupportedException();
        public void UpdateAppOrderIndex(string domainNumber, IList<string> sortAppKeys) => throw new NotSupportedException();
        public IgnoreCaseHashtable GetAppDetail(string domainNumber, string appKey, string version) => throw new NotSupportedException();
        public IgnoreCaseHashtable GetAppDetailByFunctional(string domainNumber, string functionalKey) => throw new NotSupportedException();
        public IList<IgnoreCaseHashtable> GetPrintTemplateList(int limitCount) => throw new NotSupportedException();
        public IgnoreCaseHashtable GetPrintTemplateDetail(string templateKey) => throw new NotSupportedException();
        public byte[] DownloadPrintTemplate(string templateKey) => throw new NotSupportedException();
    }

    /// <summary>The server's per-instance file store, keyed "instanceKey/path".</summary>
    class FakeAppServicePortal : IAppServicePortal
    {
        public readonly Dictionary<string, string> Files = new Dictionary<string, string>();

        public byte[] LoadFileData(string domainNumber, string instanceKey, string filePath)
        {
            // A path no test has set makes the dictionary indexer throw KeyNotFoundException;
            // stored text is returned as UTF-8 bytes.
            return Encoding.UTF8.GetBytes(Files[instanceKey + "/" + filePath]);
        }

        public string GetFunctionalExConfig(string domainNumber, string functionalKey) => throw new NotSupportedException();
        public void SaveConfig(string domainNumber, string instanceKey, string storeKey, IgnoreCaseHashtable config) => throw new NotSupportedException();
        public IgnoreCaseHashtable LoadConfig(string domainNumber, string instanceKey, string storeKey) => throw new NotSupportedException();
        public void RegisterContainer(string domainNumber, string serverId, string clientId) => throw new NotSupportedException();
        public void UnregisterContainer(string domainNumber, string serverId, string clientId) => throw new NotSupportedException();
        public string GetContainer(string domainNumber, string serverId) => throw new NotSupportedException();
        public string GetServiceContainer(string domainNumber, string instanceKey, string serviceKey) => throw new NotSupportedException();
        public void InstallService(string domainNumber, string serverId, string instanceKey, string serviceKey) => throw new NotSupportedException();
        public void UninstallService(string domainNumber, string instanceKey, string serviceKey) => throw new NotSupportedException();
        public IList<string> GetFiles(string domainNumber, string instanceKey, string absPath) => throw new NotSupportedException();
        public IList<string> GetDirectory(string domainNumber, string instanceKey, string absPath, bool allLevel) => throw new NotSupportedException();
        public bool IsExistsFile(string domainNumber, string instanceKey, string filePath) => throw new NotSupportedException();
        public IgnoreCaseHashtable GetFileHead(string domainNumber, string instanceKey, string filePath) => throw new NotSupportedException();
        public void SaveFileData(string domainNumber, string instanceKey, string remoteFilePath, byte[] fileData) => throw new NotSupportedException();
        public void DeleteFile(string domainNumber, string instanceKey, string remoteFilePath) => throw new NotSupportedException();
        public void MoveFile(string domainNumber, string instanceKey, string sourceFileName, string destFileName) => throw new NotSupportedException();
    }
}

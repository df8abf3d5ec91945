/*
 * Drives the server's channel, membership and order-mode services in this process, resolving each
 * through the Unity container under the name "ServerObj". Each SetUp starts a fresh server in a
 * temporary folder, seeds one domain with an admin user, a non-admin clerk and the app instance
 * print-1, installs a master-admin Passport in Global.Instance and attaches a request context to
 * the test thread. TearDown reverses all of that through LabelScreensTests.StopLabelCloudServer.
 * AppendFunction registers functions with per-permission role settings, and FunctionsOf reads back
 * what GetUserChannels hands a user. SwitchOrderMode drives the share-label settings screen to
 * turn the order helper on or off.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using LabelCloud.Business.AppPlugs;
using LabelCloud.Business.Authentication;
using LabelCloud.Server;
using NUnit.Framework;
using Selvirio.Authentication;
using Selvirio.Business;
using Selvirio.Common;
using Selvirio.Communication;
using Unity;
using ActionEventArgs = Selvirio.Common.ActionEventArgs;
using ActionHandler = Selvirio.Common.ActionHandler;
using ActionInfo = Selvirio.Common.ActionInfo;
using FunctionalInfo = Selvirio.Common.FunctionalInfo;
using IFormHelper = Selvirio.Common.IFormHelper;
using IFunctional = Selvirio.Common.IFunctional;
using IFunctionalContainer = Selvirio.Common.IFunctionalContainer;

namespace Selvirio.UI.Tests
{
    /// <summary>
    /// The LabelCloud server stand-in's channel manager, users and roles, and order mode, called as the LabelCloud client
    /// and its screens call them (the services resolved by the client's name "ServerObj", in this process).
    /// </summary>
    [TestFixture, NonParallelizable]
    public class LabelCloudServicesTests
    {
        /// <summary>
        /// Differs from the domain LabelScreensTests uses, so each fixture's TearDown deletes only
        /// its own Domains subfolder.
        /// </summary>
        private const string Domain = "90000003";
        /// <summary>
        /// The server's data folder lives under this path, and StopLabelCloudServer deletes it
        /// recursively after each test.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "lcservices-" + Guid.NewGuid().ToString("N"));
        private readonly Guid instanceId = Guid.NewGuid();
        private ServerHost server;

        /// <summary>
        /// Resolved on every access, so each test reaches whatever the server host started in its
        /// own SetUp registered.
        /// </summary>
        private IChannelManager Channels { get { return Global.Instance.Container.Resolve<IChannelManager>("ServerObj"); } }
        private IMemberShip MemberShip { get { return Global.Instance.Container.Resolve<IMemberShip>("ServerObj"); } }

        [SetUp]
        public void StartServer()
        {
            // The server must be started first, because its tables have to exist before the seed
            // inserts below run.
            server = LabelScreensTests.StartLabelCloudServer(folder);
            // The domain, its admin and a clerk, and the print-label app instance (the users' channel).
            server.Data.Db.ExecuteNonQuery("insert into t_domains (FNumber, FName) values (@d, 'Demo');" +
                "insert into t_users (FUserId, FDomainNumber, FUserName, FPassword, FIsAdmin) values ('admin@demo', @d, 'Admin', 'secret', 1), ('clerk@demo', @d, 'Clerk', 'secret', 0);" +
                "insert into t_appinstances (FInstanceKey, FDomainNumber, FAppKey, FVersion, FRowId, FCaption) values ('print-1', @d, 'PrintLabelApp', '1.0', @id, '{\"zh-CN\":\"Labels\"}')",
                new IgnoreCaseHashtable { { "@d", Domain }, { "@id", instanceId } });
            // Installed as the client's global Passport; StopLabelCloudServer removes it again
            // after each test.
            var passport = new Passport();
            passport.Properties["DomainNumber"] = Domain;
            passport.Properties["LoginMail"] = "admin@demo";
            passport.Properties["IsMasterAdmin"] = true;
            Global.Instance["Passport"] = passport;
            // Called last so that every service call in the test runs with a request context on
            // this thread.
            LabelScreensTests.ServeThisThread();
        }

        [TearDown]
        public void StopServer()
        {
            LabelScreensTests.StopLabelCloudServer(server, folder, Domain);
        }

        /// <summary>A serial-label function added to the app's group as CreateSerialLabelWizardForm adds it, its role page allowing what <paramref name="allowed"/> names.</summary>
        private Guid AppendFunction(Guid groupId, string number, params string[] allowed)
        {
            // Returned so a caller can find this function again in GetRoleDetail's permission tree
            // by its FFunctionalId.
            var functionId = Guid.NewGuid();
            // The type string has the form "Type, Assembly|key=value"; for example, number SL0001
            // yields configFile=SL0001.xml. FOpenMode 3 is read back unchanged from the channel
            // list.
            var funcInfo = new IgnoreCaseHashtable { { "FRowID", functionId }, { "FFullTypeName", "Selvirio.UI.SerialLabelDocumentControl, Selvirio.UI|configFile=" + number + ".xml" },
                { "FIsGroupExt", false }, { "FOpenMode", 3 } };
            // Builds a schema with two permissions, Append and Print, each mapped to its caption
            // resource key.
            var permissions = FunctionRoleSettingControl.PermissionSchema(new IgnoreCaseHashtable { { "Append", "Global_SerialLabelPermission_Append" }, { "Print", "Global_SerialLabelPermission_Print" } });
            // The default setting holds one row per permission. Each row's FIsAllow becomes true
            // only if its key is listed in allowed, so a call with no keys, as for SL0002, grants
            // roles nothing.
            var roleSetting = FunctionRoleSettingControl.DefaultRoleSetting(permissions);
            foreach (DataRow row in roleSetting.Rows)
                row["FIsAllow"] = allowed.Contains((string)row["FPermissionKey"]);
            // Appends the function to instance print-1 under groupId, with its caption given as a
            // language map keyed by zh-CN.
            Channels.AppendFunctional(Domain, "print-1", groupId, number, new IgnoreCaseHashtable { { "zh-CN", "Label " + number } }, funcInfo, permissions, roleSetting, null);
            return functionId;
        }

        /// <summary>The channels StartupWindow loads for the user (Program.InitSystemDataInThread): the functions of each group by number.</summary>
        private IDictionary<string, IgnoreCaseHashtable> FunctionsOf(string loginMail)
        {
            // Single fails the test unless exactly one channel comes back, and the same holds for
            // the function group below. The dictionary is keyed by FNumber, so a duplicate number
            // would throw.
            var channel = Channels.GetUserChannels(Domain, loginMail, "zh-CN").Single();
            Assert.That(channel.GetValueByPath<string>("AppInstanceInfo.FInstanceKey"), Is.EqualTo("print-1"));
            return channel.GetValue<IList<IgnoreCaseHashtable>>("FuncGroups").Single().GetValue<IList<IgnoreCaseHashtable>>("AppFuncs").ToDictionary(f => f.GetString("FNumber"));
        }

        [Test, Timeout(60000)]
        public void AUsersChannelsAndMenusHoldTheFunctionsItsRolesAllow()
        {
            // The admin is never added to a role, yet the last assertion of this test still
            // expects the admin to see both functions.
            MemberShip.CreateRole(Domain, new IgnoreCaseHashtable { { "FRowID", Guid.NewGuid() }, { "FName", "Clerks" }, { "FDescription", "" } });
            MemberShip.RoleAddUser(Domain, "Clerks", "clerk@demo");
            var group = Guid.NewGuid();
            // Both functions go into the same group; SL0001 allows only Print, and SL0002 allows
            // nothing.
            AppendFunction(group, "SL0001", "Print");
            AppendFunction(group, "SL0002");

            var menus = Channels.GetUserSystemMenus(Domain, "clerk@demo", "zh-CN");
            Assert.That(menus.Select(m => m.GetString("FFullTypeName")), Is.EqualTo(new[] { "LabelCloud.WPFUI.UserManagerWindow, LabelCloud.WPFUI", "LabelCloud.WPFUI.RoleManagerWindow, LabelCloud.WPFUI" }));
            Assert.That(menus.Select(m => m.GetValue<int>("FOpenMode")), Is.All.EqualTo(2));

            // The clerk's role holds SL0001's print permission only; SL0002 allows the roles nothing.
            var clerks = FunctionsOf("clerk@demo");
            // SL0002 is missing here because none of its permissions is allowed for any role.
            Assert.That(clerks.Keys, Is.EqualTo(new[] { "SL0001" }));
            var function = clerks["SL0001"];
            // FCaption comes back as a JSON language map, and GetLanguageForJson picks its zh-CN
            // entry.
            Assert.That(Global.GetLanguageForJson(function.GetString("FCaption"), "zh-CN"), Is.EqualTo("Label SL0001"));
            Assert.That(function.GetValue<int>("FOpenMode"), Is.EqualTo(3));
            // FNodeID carries the group Guid that was passed to AppendFunction.
            Assert.That(function.GetValue<Guid>("FNodeID"), Is.EqualTo(group));
            // Permiss maps each permission key of the function to whether the user's roles allow
            // it.
            Assert.That(function.GetValue<IgnoreCaseHashtable>("Permiss"), Is.EquivalentTo(new IgnoreCaseHashtable { { "Append", false }, { "Print", true } }));
            Assert.That(FunctionsOf("admin@demo").Keys, Is.EqualTo(new[] { "SL0001", "SL0002" }));
        }

        [Test, Timeout(60000)]
        public void ARoleGivenAMemberAndAPermissionOpensTheFunctionToTheMember()
        {
            // The function is placed in a fresh group, and since no role exists yet the clerk sees
            // none of its functions.
            var functionId = AppendFunction(Guid.NewGuid(), "SL0001");
            Assert.That(FunctionsOf("clerk@demo"), Is.Empty);

            // RoleManagerWindow's new role saved by RoleDetailControl, the clerk checked in RoleMemberControl, then the
            // function's Print ticked in RolePermissionSettingControl.
            MemberShip.CreateRole(Domain, new IgnoreCaseHashtable { { "FRowID", Guid.NewGuid() }, { "FName", "Printers" }, { "FDescription", "" }, { "FIsSystem", false }, { "FIsDisabled", false } });
            // Read before the clerk joins. The members list names every user of the domain, and
            // FIsMember is a long flag that is 0 here.
            var role = MemberShip.GetRoleDetail(Domain, "Printers");
            Assert.That(role.GetValue<IList<IgnoreCaseHashtable>>("members").Single(m => m.GetString("FLoginMail") == "clerk@demo").GetValue<long>("FIsMember"), Is.EqualTo(0));
            // The role snapshot read above is still used afterwards; only its permission tree is
            // consulted from it.
            MemberShip.RoleAddUser(Domain, "Printers", "clerk@demo");
            // Walks the tree permissions → single app → single group → this function by id → its
            // permission rows, each carrying FPermissionKey and FPermissionId.
            var items = role.GetValue<IList<IgnoreCaseHashtable>>("permissions").Single().GetValue<IList<IgnoreCaseHashtable>>("groups").Single()
                .GetValue<IList<IgnoreCaseHashtable>>("functions").Single(f => f.GetValue<Guid>("FFunctionalId") == functionId).GetValue<IList<IgnoreCaseHashtable>>("permissions");
            // Receives the ids of the permissions to grant; here only Print's id is passed.
            MemberShip.RoleUpdatePermissions(Domain, "Printers", items.Where(p => p.GetString("FPermissionKey") == "Print").Select(p => p.GetValue<Guid>("FPermissionId")).ToList());

            // The filter uses MongoDB's $regex operator with option i, so ".*print.*" matches
            // "Printers" whatever its case.
            var listed = MemberShip.GetRoleList(Domain, new IgnoreCaseHashtable("FName", new IgnoreCaseHashtable { { "$regex", ".*print.*" }, { "$options", "i" } })).Single();
            Assert.That(listed.GetValue<IList<IgnoreCaseHashtable>>("members").Where(m => m.GetValue<long>("FIsMember") == 1).Select(m => m.GetString("FLoginMail")), Is.EqualTo(new[] { "clerk@demo" }));
            Assert.That(FunctionsOf("clerk@demo")["SL0001"].GetValue<IgnoreCaseHashtable>("Permiss"), Is.EquivalentTo(new IgnoreCaseHashtable { { "Append", false }, { "Print", true } }));

            // A disabled role opens nothing.
            MemberShip.DisableRole(Domain, "Printers");
            // After disabling the role, the clerk's only grant is gone, so the group comes back
            // without functions.
            Assert.That(FunctionsOf("clerk@demo"), Is.Empty);
        }

        /// <summary>
        /// The share-label settings screen (K3 KIS Plus app, one share function): its order-mode page switched on and saved
        /// gives the share function the order helper, which the label screens' python engine makes an
        /// OrderBillMakingLabelControlFormHelper of; switched off, the helper is gone.
        /// </summary>
        [Test, Timeout(120000)]
        public void TheShareLabelOrderModeSwitchGivesTheShareFunctionTheOrderHelper()
        {
            // appInfo.xml under the instance's folder declares the cooperationApp extend that the
            // share-label settings screen offers.
            var appInfo = server.Data.InstanceFile(Domain, "print-1", "appInfo.xml");
            Directory.CreateDirectory(Path.GetDirectoryName(appInfo));
            File.WriteAllText(appInfo, "<appInfo><extends><addExtend key='cooperationApp' " +
                "typeFullname='Selvirio.LabelCloudApp.K3KisPApp.CooperationAppExpend, Selvirio.LabelCloudApp.K3KisPApp' /></extends></appInfo>");
            // The update has no where clause and so changes every instance row; this fixture seeds
            // only print-1.
            server.Data.Db.ExecuteNonQuery("update t_appinstances set FAppKey = 'K3KisPApp';" +
                "insert into t_functional (FRowID, FNumber, FFullTypeName, FInstanceId, FOrder) values (@id, 'KISP0001_Share', " +
                "'Selvirio.UI.ShareLabelDocumentControl, Selvirio.UI|controller=SerialLabelController|funcNum=KISP0001', @instance, 1)",
                new IgnoreCaseHashtable { { "@id", Guid.NewGuid() }, { "@instance", instanceId } });
            // This record is never stored on the server; it is handed straight to FunctionPage,
            // and its empty Permiss gives the page no permissions.
            var settings = new IgnoreCaseHashtable { { "FRowID", Guid.NewGuid() }, { "FNumber", "ShareSetting" }, { "FFullTypeName", "Selvirio.UI.ShareLabelSettingControl, Selvirio.UI|app=K3KisPApp" }, { "Permiss", new IgnoreCaseHashtable() } };

            SwitchOrderMode(settings, true);
            Assert.That(Channels.GetFunctionalHelpers(Domain, "KISP0001_Share"), Is.EqualTo(new[] { OrderModeService.HelperKey }));
            // The helper script arrives as bytes and is decoded as UTF-8, then run in a fresh
            // scope that it leaves its helper in under the variable "result".
            var scope = Global.Instance.PythonEngine.CreateScope();
            Global.Instance.PythonEngine.Execute(Encoding.UTF8.GetString(Channels.GetFunctionalHelperScript(Domain, "KISP0001_Share", OrderModeService.HelperKey)), scope);
            Assert.That(scope.GetVariable<IFormHelper>("result"), Is.InstanceOf<OrderBillMakingLabelControlFormHelper>());

            SwitchOrderMode(settings, false);
            Assert.That(Channels.GetFunctionalHelpers(Domain, "KISP0001_Share"), Is.Empty);
        }

        /// <summary>
        /// Opens the settings page, focuses the child node captioned 协作模式 under the first root, and
        /// pumps messages so its frame loads. It then sets that frame's single CheckEdit and runs
        /// Save; disposing the page closes it again.
        /// </summary>
        private static void SwitchOrderMode(IgnoreCaseHashtable settings, bool on)
        {
            using (var page = new LabelScreensTests.FunctionPage(settings))
            {
                var tree = LabelScreensTests.All<TreeList>(page.Control).Single();
                tree.FocusedNode = tree.Nodes[0].Nodes.Cast<TreeListNode>().Single(n => "协作模式".Equals(n["FCaption"]));
                System.Windows.Forms.Application.DoEvents();
                LabelScreensTests.All<CheckEdit>(LabelScreensTests.All<ShareLabelBillModeFrame>(page.Control).Single()).Single().Checked = on;
                page.Run("Save");
            }
        }
    }
}

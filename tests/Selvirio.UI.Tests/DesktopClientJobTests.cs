using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using NUnit.Framework;
using Selvirio.Business;
using Selvirio.Tests;

namespace Selvirio.UI.Tests
{
    /// <summary>
    /// The desktop client as its Main starts it (AppClient.config and Logger.config beside it), driven as a user drives
    /// it: LoginForm lists the ERP accounts 032 serves (through 033), the user signs in, and MainForm shows the functions
    /// 033 gives the desktop client types. 033 and 032 run in AppDomains of their own, on one SQLite business database.
    /// </summary>
    [TestFixture, NonParallelizable]
    public class DesktopClientJobTests
    {
        private string data;
        private ServerHost erpService, appServer;

        private static string Row(string format, params object[] values)
        {
            return string.Format(format, values.Select(v => (object)v.ToString()).ToArray());
        }

        [SetUp]
        public void Start()
        {
            Guid instance = Guid.NewGuid(), user = Guid.NewGuid(), role = Guid.NewGuid(), adapter = Guid.NewGuid();
            Guid root = Guid.NewGuid(), stock = Guid.NewGuid(), phone = Guid.NewGuid();
            Guid places = Guid.NewGuid(), scan = Guid.NewGuid();
            var rows = new List<string>
            {
                Row("Insert Into T_ErpInstance (FRowID, FNumber, FName) Values ('{0}', '001', 'Head office')", instance),
                Row("Insert Into T_User (FRowID, FInstanceID, FName) Values ('{0}', '{1}', 'admin')", user, instance),
                Row("Insert Into T_Role (FRowID, FChsName) Values ('{0}', '仓管')", role),
                Row("Insert Into T_RoleMapping (FRowID, FRoleID, FUserID) Values ('{0}', '{1}', '{2}')", Guid.NewGuid(), role, user),
                Row("Insert Into T_LoadAdapter (FRowID, FFullTypeName, FAdapterType) Values ('{0}', '{1}', 1)", adapter, typeof(LoadAdapter).AssemblyQualifiedName),
                Row("Insert Into T_FunctionalNode (FRowID, FType, FOrder, FChsName, FShowInNavBar) Values ('{0}', {1}, 1, 'Desktop', 1)", root, (int)ClientType.SelvirioErp),
                Row("Insert Into T_FunctionalNode (FRowID, FParentID, FType, FOrder, FChsName, FShowInNavBar) Values ('{0}', '{1}', {2}, 1, 'Stock', 1)", stock, root, (int)ClientType.SelvirioErp),
                Row("Insert Into T_FunctionalNode (FRowID, FParentID, FType, FOrder, FChsName, FShowInNavBar) Values ('{0}', '{1}', {2}, 2, 'Handheld', 1)", phone, root, (int)ClientType.SelvirioPhone),
                Row("Insert Into T_Functional (FRowID, FNodeID, FKey, FFuncType, FOrder, FChsName) Values ('{0}', '{1}', 'StockPlaces', '{2}', 1, 'Stock places')", places, stock, adapter),
                Row("Insert Into T_Functional (FRowID, FNodeID, FKey, FFuncType, FOrder, FChsName) Values ('{0}', '{1}', 'Scan', '{2}', 1, 'Scan')", scan, phone, adapter),
            };
            foreach (Guid functional in new[] { places, scan })
            {
                Guid schema = Guid.NewGuid();
                rows.Add(Row("Insert Into T_Permission_Schema (FRowID, FFunctionalID, FPermissionKey, FType) Values ('{0}', '{1}', 'CanOpen', 1)", schema, functional));
                rows.Add(Row("Insert Into T_Permission_Setting (FRowID, FSchemaID, FRoleID, FCanUse) Values ('{0}', '{1}', '{2}', 1)", Guid.NewGuid(), schema, role));
            }
            data = ServerHost.CreateDatabase(rows.ToArray());
            erpService = ServerHost.ErpService(data, new[] { "001|Head office|Data Source=head.db3;" }, "001|admin|secret");
            appServer = ServerHost.AppServer("AppClient.config", data);
        }

        [TearDown]
        public void Stop()
        {
            // The next start in this process begins with no containers and no session of this one.
            Furious.Common.Global.Instance.ContainerAdapter.CleanAll();
            Furious.Common.Global.Instance["Passport"] = null;
            appServer.Dispose();
            erpService.Dispose();
            GC.Collect();
            GC.WaitForPendingFinalizers();
            Directory.Delete(data, true);
        }

        private static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true)[0];
        }

        private static IEnumerable<TreeListNode> Nodes(TreeListNodes nodes)
        {
            return nodes.Cast<TreeListNode>().SelectMany(n => new[] { n }.Concat(Nodes(n.Nodes)));
        }

        /// <summary>
        /// Runs Main; once the account list is in, signs in as userName; a message shown over the login window is
        /// recorded and the login cancelled; the main window's navigation captions are recorded and it is closed.
        /// </summary>
        private List<string> Run(string userName, List<string> messages, List<int> sessions)
        {
            List<string> menu = null;
            bool signedIn = false;
            var timer = new Timer { Interval = 200 };
            timer.Tick += (sender, e) =>
            {
                var forms = System.Windows.Forms.Application.OpenForms.Cast<Form>().ToList();
                var main = forms.OfType<AppClient.MainForm>().FirstOrDefault();
                var login = forms.OfType<LoginForm>().FirstOrDefault();
                var other = forms.FirstOrDefault(f => f != main && f != login);
                if (main != null && main.Visible)
                {
                    sessions.Add(appServer.PassportCount);
                    menu = Nodes(Find<TreeList>(main, "treeList").Nodes).Select(n => (string)n["FCaption"]).ToList();
                    main.Close();
                }
                else if (other != null)
                {
                    messages.Add(other.GetType().Name);
                    other.Close();
                    Find<Button>(login, "btnCancel").PerformClick();
                }
                else if (login != null && !signedIn && Find<Button>(login, "btnOK").Enabled && Find<TextBox>(login, "txtAccount").Text != string.Empty)
                {
                    signedIn = true;
                    Find<TextBox>(login, "txtUserName").Text = userName;
                    Find<TextBox>(login, "txtPassword").Text = "secret";
                    Find<Button>(login, "btnOK").PerformClick();
                }
            };
            timer.Start();
            AppClient.Program.Main();
            timer.Stop();
            return menu;
        }

        [Test, Timeout(120000)]
        public void UserSignsInAndTheMainWindowShowsTheDesktopFunctionsTheServerGives()
        {
            var messages = new List<string>();
            var sessions = new List<int>();
            var menu = Run("admin", messages, sessions);

            Assert.That(messages, Is.Empty);
            Assert.That(menu, Is.EqualTo(new[] { "Stock", "Stock places" }), "the phone client's group is left out");
            Assert.That(sessions, Is.EqualTo(new[] { 1 }));
            Assert.That(appServer.PassportCount, Is.EqualTo(0), "logged out as the main window closed");
        }

        [Test, Timeout(120000)]
        public void UnknownUserIsRefusedAndNoMainWindowOpens()
        {
            var messages = new List<string>();
            var menu = Run("guest", messages, new List<int>());

            Assert.That(messages, Has.Count.EqualTo(1), "the refusal is shown over the login window");
            Assert.That(menu, Is.Null);
            Assert.That(appServer.PassportCount, Is.EqualTo(0));
        }
    }
}

/*
 * Runs the desktop client's Main in the test process and drives its windows from a WinForms timer,
 * since Main stays in its message loop until the main window closes. SetUp builds a business
 * database with one account, one user in one role, a desktop node tree, and a phone node tree
 * holding the scan and toolbar permission functions, all granted CanOpen. It then starts the ERP
 * service and the app server over that data. Run signs in, records what is shown and closes the
 * main window; OpenFromToolbar builds on Run to click a toolbar button and pass the opened MDI
 * child to a check. TearDown clears global state so the next Main starts fresh.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using Furious.Data;
using NPOI.HSSF.UserModel;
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
        /// <summary>
        /// The folder CreateDatabase returns; the account database file is placed in it, and
        /// TearDown deletes it.
        /// </summary>
        private string data;
        private ServerHost erpService, appServer;

        private static string Row(string format, params object[] values)
        {
            // Each value is turned into a string first, so a Guid goes into the SQL literal in its
            // hyphenated ToString form and an int as its digits.
            return string.Format(format, values.Select(v => (object)v.ToString()).ToArray());
        }

        [SetUp]
        public void Start()
        {
            // New keys on every SetUp, so no row depends on fixed identifiers.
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
            // The toolbar's functions are enabled by functions of their permission keys (here in the phone group, which the
            // desktop menu leaves out).
            var functionals = new List<Guid> { places, scan };
            // One function per toolbar permission key, each named after its key and placed under
            // the phone node.
            foreach (string key in new[] { "Ex_Desktop_AccountBrowser", "Ex_Desktop_UserRoleManager", "Ex_Desktop_CurrentSessionInfo", "Ex_Desktop_UserManager", "Ex_Desktop_ImportXls" })
            {
                functionals.Add(Guid.NewGuid());
                rows.Add(Row("Insert Into T_Functional (FRowID, FNodeID, FKey, FFuncType, FOrder, FChsName) Values ('{0}', '{1}', '{2}', '{3}', 2, '{2}')", functionals.Last(), phone, key, adapter));
            }
            // All seven functions get a CanOpen schema and a setting granting it to the role that
            // the admin user is mapped to.
            foreach (Guid functional in functionals)
            {
                Guid schema = Guid.NewGuid();
                rows.Add(Row("Insert Into T_Permission_Schema (FRowID, FFunctionalID, FPermissionKey, FType) Values ('{0}', '{1}', 'CanOpen', 1)", schema, functional));
                rows.Add(Row("Insert Into T_Permission_Setting (FRowID, FSchemaID, FRoleID, FCanUse) Values ('{0}', '{1}', '{2}', 1)", Guid.NewGuid(), schema, role));
            }
            data = ServerHost.CreateDatabase(rows.ToArray());
            // The one account's connection string points at head.db3 in the data folder, which the
            // import test opens directly. The credential "001|admin|secret" matches the password
            // Run types.
            erpService = ServerHost.ErpService(data, new[] { "001|Head office|Data Source=" + Path.Combine(data, "head.db3") + ";BinaryGUID=False;" }, "001|admin|secret");
            appServer = ServerHost.AppServer("AppClient.config", data);
        }

        [TearDown]
        public void Stop()
        {
            // The next start in this process begins with no containers and no session of this one.
            Furious.Common.Global.Instance.ContainerAdapter.CleanAll();
            // The session passport is cleared from Global so the next run starts signed out.
            Furious.Common.Global.Instance["Passport"] = null;
            appServer.Dispose();
            erpService.Dispose();
            // Collects and waits for finalizers before the delete, so finalizers of dropped
            // objects have run first.
            GC.Collect();
            GC.WaitForPendingFinalizers();
            Directory.Delete(data, true);
        }

        private static T Find<T>(Control parent, string name) where T : Control
        {
            // Searches all descendants. A missing name throws, because index 0 of an empty result
            // is read.
            return (T)parent.Controls.Find(name, true)[0];
        }

        private static IEnumerable<TreeListNode> Nodes(TreeListNodes nodes)
        {
            // Walks the tree depth-first, each node before its children, which is why the menu
            // reads ["Stock", "Stock places"].
            return nodes.Cast<TreeListNode>().SelectMany(n => new[] { n }.Concat(Nodes(n.Nodes)));
        }

        /// <summary>
        /// Runs Main; once the account list is in, signs in as userName; a message shown over the login window is
        /// recorded and the login cancelled; once work (called each tick with the main window and the other open windows)
        /// is done, the main window's navigation captions are recorded and it is closed.
        /// </summary>
        private List<string> Run(string userName, List<string> messages, List<int> sessions, Func<AppClient.MainForm, List<Form>, bool> work = null)
        {
            // Stays null unless the main window is reached; the refused sign-in test checks
            // exactly that.
            List<string> menu = null;
            bool signedIn = false;
            var timer = new Timer { Interval = 200 };
            // Each tick takes the first branch that applies: the main window is up, another window
            // is open, or the login is ready.
            timer.Tick += (sender, e) =>
            {
                var forms = System.Windows.Forms.Application.OpenForms.Cast<Form>().ToList();
                var main = forms.OfType<AppClient.MainForm>().FirstOrDefault();
                var login = forms.OfType<LoginForm>().FirstOrDefault();
                // Any third window; before the main window exists, this is a message shown over
                // the login.
                var other = forms.FirstOrDefault(f => f != main && f != login);
                if (main != null && main.Visible)
                {
                    // While work returns false, the main window stays open and is checked again on
                    // the next tick.
                    if (work != null && !work(main, forms.Where(f => f != main && f.Visible).ToList()))
                        return;
                    // Counts the app server's passports while the user is still signed in.
                    sessions.Add(appServer.PassportCount);
                    menu = Nodes(Find<TreeList>(main, "treeList").Nodes).Select(n => (string)n["FCaption"]).ToList();
                    main.Close();
                }
                else if (other != null)
                {
                    messages.Add(other.GetType().Name);
                    other.Close();
                    // Recording the window's type and cancelling the login makes Main return with
                    // no main window.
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
            // Blocks until the client's message loop ends, with this timer ticking inside it.
            AppClient.Program.Main();
            timer.Stop();
            return menu;
        }

        [Test, Timeout(120000)]
        public void UserSignsInAndTheMainWindowShowsTheDesktopFunctionsTheServerGives()
        {
            var messages = new List<string>();
            var sessions = new List<int>();
            string title = null;
            // The check returns true on the first tick the main window is visible, after saving
            // its title.
            var menu = Run("admin", messages, sessions, (main, others) => (title = main.Text) != null);

            Assert.That(messages, Is.Empty);
            Assert.That(title, Does.EndWith("[admin, Head office]"), "the title names the user and the account");
            Assert.That(menu, Is.EqualTo(new[] { "Stock", "Stock places" }), "the phone client's group is left out");
            // One passport while signed in, and none after the main window closes at 530.
            Assert.That(sessions, Is.EqualTo(new[] { 1 }));
            Assert.That(appServer.PassportCount, Is.EqualTo(0), "logged out as the main window closed");
        }

        [Test, Timeout(120000)]
        public void UnknownUserIsRefusedAndNoMainWindowOpens()
        {
            var messages = new List<string>();
            // "guest" has no T_User row and no credential, so sign-in is refused.
            var menu = Run("guest", messages, new List<int>());

            Assert.That(messages, Has.Count.EqualTo(1), "the refusal is shown over the login window");
            Assert.That(menu, Is.Null);
            Assert.That(appServer.PassportCount, Is.EqualTo(0));
        }

        private static T Field<T>(object owner, string name)
        {
            // Reads a public or non-public instance field by name from the runtime type.
            return (T)owner.GetType().GetField(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        /// <summary>The text of a window: Mono's message box keeps it in msgbox_text.</summary>
        private static string Message(Form form)
        {
            System.Reflection.FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
            // Message boxes expose their text through the msgbox_text field; any other window is
            // described by its type name and caption.
            return text == null ? form.GetType().Name + ": " + form.Text : (string)text.GetValue(form);
        }

        /// <summary>
        /// Signs in as admin and clicks the main window's toolbar button; the screen it opens (an MDI child) and the other
        /// windows are handed to use until it returns true. A window shown instead of the screen fails the test.
        /// </summary>
        private Form OpenFromToolbar(string button, Func<Form, List<Form>, bool> use)
        {
            Form screen = null;
            bool clicked = false;
            Exception failure = null;
            Run("admin", new List<string>(), new List<int>(), (main, others) =>
            {
                try
                {
                    // The first tick only clicks the button and returns false, so the screen is
                    // looked for on later ticks.
                    if (!clicked)
                    {
                        clicked = true;
                        Field<BarButtonItem>(main, button).PerformClick();
                        return false;
                    }
                    // Once found, the same MDI child is kept for the following ticks.
                    screen = screen ?? main.MdiChildren.FirstOrDefault(f => f.Visible);
                    // Keeps only windows with no MDI parent, such as dialogs and message boxes.
                    others = others.Where(f => f.MdiParent == null).ToList();
                    if (screen == null && others.Count > 0)
                        throw new AssertionException("shown instead: " + Message(others[0]));
                    return screen != null && use(screen, others);
                }
                catch (Exception exception)
                {
                    failure = exception;
                    others.ForEach(f => f.Close());
                    return true;
                }
            });
            if (failure != null)
                throw failure;
            return screen;
        }

        [TestCase("btnAccount", typeof(Selvirio.DevClient.AccountManagerForm))]
        [TestCase("btnRole", typeof(RoleManagerForm))]
        [TestCase("btnUser", typeof(UserManagerForm))]
        [Timeout(120000)]
        public void AToolbarFunctionOpensItsScreen(string button, Type screen)
        {
            // The check is satisfied at once; only the type of the opened screen is asserted.
            Assert.That(OpenFromToolbar(button, (form, others) => true), Is.InstanceOf(screen));
        }

        [Test, Timeout(120000)]
        public void OnlineUsersListTheSignedInUserAndAccount()
        {
            DataTable users = null;
            // The check waits until the grid has a data source, read as a DataTable.
            OpenFromToolbar("btnUserOnline", (screen, others) => (users = (DataTable)Field<GridControl>(screen, "gridUsers").DataSource) != null);

            // Exactly one online row: the signed-in admin with account 001 "Head office".
            Assert.That(users.Rows.Cast<DataRow>().Select(r => r["FUserName"] + " " + r["FAccountNumber"] + " " + r["FAccountName"]),
                Is.EqualTo(new[] { "admin 001 Head office" }));
        }

        [Test, Timeout(120000)]
        public void ImportScreenIsPaintedInANarrowMainWindowAndTheClientStaysUp()
        {
            int ticks = 0;
            // Each call narrows the main window to 500 and returns true on the second. ticks
            // reaching 2 shows the client was still running one tick after the screen was painted
            // narrow.
            OpenFromToolbar("btnImportXls", (screen, others) => { screen.MdiParent.Width = 500; return ++ticks == 2; });
            Assert.That(ticks, Is.EqualTo(2), "the client ended while painting");
        }

        [Test, Timeout(120000)]
        public void ImportScreenKeepsItsToolsInSight()
        {
            bool[] inSight = null;
            OpenFromToolbar("btnImportXls", (screen, others) =>
            {
                var tools = screen.Controls.OfType<FlowLayoutPanel>().Single();
                // For each child of the screen's only FlowLayoutPanel, checks that its bounds lie
                // fully inside the panel's client area.
                inSight = tools.Controls.Cast<Control>().Select(c => tools.ClientRectangle.Contains(c.Bounds)).ToArray();
                return true;
            });
            Assert.That(inSight, Has.Length.EqualTo(6).And.All.True, "撤销导入 is the last");
        }

        [Test, Timeout(120000)]
        public void ImportedSheetRowsBecomeTheAccountsBarcodesAndRefusedRowsAreShown()
        {
            // The same head.db3 the ERP service lists for account 001; the tables the import needs
            // are created here, with item 7 coded '01.001' and unit 3 coded 'PCS'.
            var account = new SingleDbAccess("Data Source=" + Path.Combine(data, "head.db3") + ";BinaryGUID=False;", new DbAccess(new SqliteDbFactory()));
            account.ExecuteNonQuery(@"Create Table t_ICItem (FItemID INT, FNumber nvarchar(80));
Create Table t_MeasureUnit (FMeasureUnitID INT, FNumber nvarchar(80));
Create Table T_MELNOMEX_BARCODE (FRowID GUID Not Null Primary Key, FBarcode nvarchar(80), FItemID INT, FUnitID INT, FAuxQty FLOAT,
    FBatchNo nvarchar(50), FKFDate datetime, FKFPeriod INT);
Insert Into t_ICItem Values (7, '01.001');
Insert Into t_MeasureUnit Values (3, 'PCS');");
            string file = Path.Combine(data, "barcodes.xls");
            var workbook = new HSSFWorkbook();
            var sheet = workbook.CreateSheet("Sheet1");
            // A header and three rows: B001 is valid, B002 names an unknown item code, and B003
            // has a quantity that is not a number. Every cell is written as text.
            var cells = new[] { "条形码|物料代码|计量单位代码|数量", "B001|01.001|PCS|12", "B002|09.999|PCS|1", "B003|01.001|PCS|many" };
            for (int r = 0; r < cells.Length; r++)
            {
                string[] values = cells[r].Split('|');
                for (int c = 0; c < values.Length; c++)
                    (sheet.GetRow(r) ?? sheet.CreateRow(r)).CreateCell(c).SetCellValue(values[c]);
            }
            using (var stream = File.Create(file))
                workbook.Write(stream);

            // Three states: null before loading, empty once the import is clicked, then the text
            // of the window the import shows.
            string message = null;
            OpenFromToolbar("btnImportXls", (screen, others) =>
            {
                if (message == null)
                {
                    message = string.Empty;
                    screen.GetType().GetMethod("LoadWorkbook", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(screen, new object[] { file });
                    // Posted rather than called, so this tick returns before the import runs. A
                    // modal window the click shows is then caught by a later tick.
                    screen.BeginInvoke((MethodInvoker)Field<SimpleButton>(screen, "btnImport").PerformClick);
                }
                else if (others.Count > 0)
                {
                    message = Message(others[0]);
                    others[0].Close();
                }
                else
                    return message != string.Empty;
                return false;
            });

            // Only B001 is stored, with item 7, unit 3 and quantity 12 looked up from its codes.
            Assert.That(account.ExecuteDbRecords("Select FBarcode, FItemID, FUnitID, FAuxQty From T_MELNOMEX_BARCODE")
                .Select(r => r["FBarcode"] + " " + r["FItemID"] + " " + r["FUnitID"] + " " + r["FAuxQty"]), Is.EqualTo(new[] { "B001 7 3 12" }));
            // Refused rows are numbered as sheet rows counting the header as row 1: B002 at index
            // 2 is row 3, and B003 is row 4.
            Assert.That(message, Does.Contain("已导入 1 个条形码").And.Contain("第 3 行：物料代码 09.999 不存在").And.Contain("第 4 行：数量不是数字"));
        }
    }
}

/*
 * StartServers runs once for the fixture. It copies both server builds, builds the SQLite business
 * database from the shipped schema, seeds it, copies it to the ERP server, writes free ports into
 * every config, starts both processes, and then writes the client's own configs. Each test drives
 * one or more client runs through RunClient. The step callback acts as a state machine on a step
 * counter and advances only when the window it expects is on top. Values are captured into locals
 * and asserted after the runs return.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Furious.Authentication;
using Furious.Common;
using Furious.Data;
using NUnit.Framework;
using Selvirio.Tests;
using Selvirio.Business;
using Selvirio.UI;

namespace Selvirio.AppClient.Tests
{
    /// <summary>
    /// The scanning client as Program.Main runs it after the update check (ApplicationRun.Start with the configs
    /// beside it), against the ERP adapter server (032) and the application server (033) run as processes. The ERP
    /// stand-in holds account 001 and its user admin (password "secret"); the business database holds the account,
    /// the user, a compact menu (one group, one function loaded by CompactLoadAdapter) and the user's right to open it.
    /// A timer on the client's thread plays the user.
    /// </summary>
    [TestFixture, NonParallelizable]
    public class AppClientJobTests
    {
        private ServerProcess erpService, appServer;

        [OneTimeSetUp]
        public void StartServers()
        {
            // Ports are chosen before any config is written: erpPort goes into both 032's
            // Communication.config and 033's ErpLink.config, which is how the two servers find
            // each other.
            int erpPort = ServerHost.FreePort(), appPort = ServerHost.FreePort();
            erpService = new ServerProcess("032_SelvirioErpService", "Selvirio.ErpService.exe");
            appServer = new ServerProcess("033_SelvirioAppServer", "Selvirio.AppServer.exe");
            string db3 = Path.Combine(appServer.Folder, "Selvirio.db3");
            // BinaryGUID=False makes SQLite keep Guids as text, which is why Insert turns Guid
            // arguments into strings.
            var db = new SingleDbAccess("Data Source=" + db3 + ";BinaryGUID=False;", new DbAccess(new SqliteDbFactory()));
            db.ExecuteNonQuery(File.ReadAllText(Path.Combine(appServer.Folder, "Schema", "Selvirio.sqlite.sql")));
            // The ids chain the rows: user in the account, role mapping from user to role,
            // function under group under root, the function's FFuncType pointing at the adapter
            // row, a permission schema on the function and a setting granting it to the role.
            Guid instance = Guid.NewGuid(), user = Guid.NewGuid(), role = Guid.NewGuid(), adapter = Guid.NewGuid();
            Guid root = Guid.NewGuid(), group = Guid.NewGuid(), function = Guid.NewGuid(), schema = Guid.NewGuid();
            Insert(db, "T_ErpInstance (FRowID, FNumber, FName) Values (@0, '001', 'Account 001')", instance);
            Insert(db, "T_User (FRowID, FInstanceID, FName) Values (@0, @1, 'admin')", user, instance);
            Insert(db, "T_RoleMapping (FRowID, FRoleID, FUserID) Values (@0, @1, @2)", Guid.NewGuid(), role, user);
            // The adapter row holds CompactLoadAdapter's assembly-qualified name, so the server
            // can name that class for the function.
            Insert(db, "T_LoadAdapter (FRowID, FFullTypeName, FAdapterType) Values (@0, @1, 2)", adapter, typeof(CompactLoadAdapter).AssemblyQualifiedName);
            Insert(db, "T_FunctionalNode (FRowID, FType, FOrder, FChsName) Values (@0, 16, 1, '扫描')", root);
            Insert(db, "T_FunctionalNode (FRowID, FParentID, FType, FOrder, FChsName) Values (@0, @1, 16, 1, '仓库')", group, root);
            Insert(db, "T_Functional (FRowID, FNodeID, FKey, FFuncType, FOrder, FChsName) Values (@0, @1, 'StockQuery', @2, 1, '库存查询')", function, group, adapter);
            Insert(db, "T_Permission_Schema (FRowID, FFunctionalID, FPermissionKey, FType) Values (@0, @1, 'CanOpen', 1)", schema, function);
            Insert(db, "T_Permission_Setting (FRowID, FSchemaID, FRoleID, FCanUse) Values (@0, @1, @2, 1)", Guid.NewGuid(), schema, role);
            // Copied after seeding, so the ERP server gets the same rows; ServerProcess skips .db3
            // files when copying build output, so this is the only database in its folder.
            File.Copy(db3, Path.Combine(erpService.Folder, "Selvirio.db3"));

            // The account number 001 matches the T_ErpInstance row, and the user entry pairs
            // account 001 with admin and the password SignIn uses.
            erpService.AddSetting("KDLogin.Account.1", "001|Account 001|Data Source=|DataDirectory|Account001.db3;BinaryGUID=False;");
            erpService.AddSetting("KDLogin.User.1", "001|admin|secret");
            ServerHost.SetValue(Path.Combine(erpService.Folder, "Communication.config"), "//param[@name='port']", "value", erpPort);
            ServerHost.SetValue(Path.Combine(appServer.Folder, "Communication.config"), "//param[@name='port']", "value", appPort);
            ServerHost.SetValue(Path.Combine(appServer.Folder, "ErpLink.config"), "//param[@name='serverPort']", "value", erpPort);
            ServerHost.SetValue(Path.Combine(appServer.Folder, "AutoUpdate.xml"), "/AutoUpdate/ServerSetting", "port", ServerHost.FreePort());
            // The ERP server starts first, so the port named in the app server's ErpLink.config is
            // already listening when the app server starts; each Start returns only once its port
            // accepts connections.
            erpService.Start(erpPort);
            appServer.Start(appPort);

            // The client's configs beside it: the link to this 033, and the function's class under its key.
            Environment.CurrentDirectory = Global.CurrentDirectory;
            // The client's config uses a child value element under the serverPort param, so the
            // XPath differs from the servers' port settings.
            ServerHost.SetValue(Path.Combine(Global.CurrentDirectory, "Communication.config"), "//param[@name='serverPort']/value", "value", appPort);
            // Maps IFunctional under the key StockQuery to ChildForm, which is the window and key
            // the menu test expects to open.
            File.WriteAllText(Path.Combine(Global.CurrentDirectory, "ErpInstance.config"), @"<configuration><unity><containers><container name=""ErpInstance""><types>
  <type type=""Selvirio.Business.IFunctional, Selvirio.Business"" mapTo=""Selvirio.UI.ChildForm, Selvirio.UI"" name=""StockQuery"" />
</types></container></containers></unity></configuration>");
        }

        [OneTimeTearDown]
        public void StopServers()
        {
            appServer.Dispose();
            erpService.Dispose();
        }

        private static void Insert(ISingleDbAccess db, string into, params object[] values)
        {
            var arguments = new IgnoreCaseHashtable();
            for (int i = 0; i < values.Length; i++)
                arguments["@" + i] = values[i] is Guid ? values[i].ToString() : values[i];
            db.ExecuteNonQuery("Insert Into " + into, arguments);
        }

        /// <summary>
        /// Reads a private instance field by name; a wrong name makes GetField return null and the
        /// call fail with NullReferenceException.
        /// </summary>
        private static T Field<T>(object form, string name)
        {
            return (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        private static string Texts(Control control)
        {
            // Depth-first: the control's own text, then each descendant's, all joined with spaces.
            return control.Text + " " + string.Join(" ", control.Controls.Cast<Control>().Select(Texts));
        }

        /// <summary>The message a message box shows (Mono's MessageBox draws it itself).</summary>
        private static string Message(Form box)
        {
            // If the field is not present, the texts of the box's controls are collected instead.
            var text = box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
            return text == null ? Texts(box) : (string)text.GetValue(box);
        }

        /// <summary>
        /// Runs the client's start on a thread of its own (its end calls Application.Exit) while a timer on that thread
        /// calls the step each 200 ms with the visible windows (last opened last), while one is visible, until the start
        /// returns.
        /// </summary>
        private static void RunClient(System.Action<IList<Form>> step)
        {
            // An exception on the client thread is kept and rethrown on the test thread after
            // Join, so NUnit reports it.
            Exception failure = null;
            var thread = new System.Threading.Thread(() =>
            {
                try
                {
                    RunClientHere(step);
                }
                catch (Exception exception)
                {
                    failure = exception;
                }
            });
            thread.Start();
            thread.Join();
            if (failure != null)
                throw failure;
        }

        private static void RunClientHere(System.Action<IList<Form>> step)
        {
            // A WinForms Timer ticks on the thread running the message loop, so step can work on
            // the forms directly.
            var timer = new Timer { Interval = 200 };
            Exception failure = null;
            // After 120 seconds, the next tick throws a TimeoutException that names each visible
            // window and its message.
            DateTime deadline = DateTime.Now.AddSeconds(120);
            timer.Tick += (sender, e) =>
            {
                try
                {
                    var forms = System.Windows.Forms.Application.OpenForms.Cast<Form>().Where(f => f.Visible).ToList();
                    if (DateTime.Now > deadline)
                        throw new TimeoutException("open: " + string.Join(" | ", forms.Select(f => f.GetType().Name + ": " + Message(f))));
                    // No step runs while nothing is visible, for example between the login closing
                    // and the main window appearing.
                    if (forms.Count > 0)
                        step(forms);
                }
                catch (Exception exception)
                {
                    // Only the first failure is kept. Closing every window, newest first, lets
                    // run.Start return so the failure can be rethrown.
                    failure = failure ?? exception;
                    foreach (Form form in System.Windows.Forms.Application.OpenForms.Cast<Form>().Reverse().ToList())
                        form.Close();
                }
            };
            // Started before run.Start, which blocks for as long as the client runs.
            timer.Start();
            using (var run = new ApplicationRun())
                run.Start();
            timer.Dispose();
            // The adapter keeps every container it was made over (one program run per process).
            Global.Instance.ContainerAdapter.CleanAll();
            if (failure != null)
                throw failure;
        }

        private static bool SignIn(IList<Form> forms, string password)
        {
            var login = forms.OfType<LoginForm>().SingleOrDefault();
            // Returns false until the login window is on top, its account list is filled and OK is
            // enabled; callers simply try again on the next tick.
            if (login == null || forms.Last() != login || Field<ListView>(login, "lvAccounts").Items.Count == 0 || !Field<Button>(login, "btnOK").Enabled)
                return false;
            Field<TextBoxEx>(login, "txtUserName").Text = "admin";
            Field<TextBoxEx>(login, "txtPassword").Text = password;
            Field<Button>(login, "btnOK").PerformClick();
            return true;
        }

        /// <summary>
        /// Signs in, then leaves through the menu's Exit (confirmed): the client ends and its session is logged out, so
        /// the next start signs in again and the server holds that one session only.
        /// </summary>
        [Test]
        public void AWrongPasswordIsRefusedAndTheRightOneSignsIn()
        {
            string accounts = null, refusal = null, passportUser = null;
            object accountQuery = null;
            // step is shared by both client runs: the first run ends at 5, the second expects 5,
            // and the final value of 7 shows that the second sign-in reached the main window.
            int step = 0, sessions = 0;
            RunClient(forms =>
            {
                if (step == 0 && SignIn(forms, "WRONG-password"))
                {
                    var login = forms.OfType<LoginForm>().Single();
                    // Each entry is read as number then name, giving "001 Account 001".
                    accounts = string.Join(",", Field<ListView>(login, "lvAccounts").Items.Cast<ListViewItem>().Select(i => i.Text + " " + i.SubItems[1].Text));
                    step = 1;
                }
                else if (step == 1 && !(forms.Last() is LoginForm))
                {
                    // After the wrong password, whatever window is on top and is not the login is
                    // taken as the refusal; closing it returns to the login.
                    refusal = Message(forms.Last());
                    forms.Last().Close();
                    step = 2;
                }
                else if (step == 2 && SignIn(forms, "secret"))
                {
                    step = 3;
                }
                else if (step == 3 && forms.Last() is MainForm)
                {
                    passportUser = ((SelvirioAuthInfo)((Passport)Global.Instance["Passport"]).AuthInfo).UserId;
                    // The account's database as the client's screens reach it: by account number, through 033 (opened at sign-in).
                    accountQuery = Global.Instance.ContainerAdapter.Resolve<ISingleDbAccess>("001").ExecuteScalar("Select 7");
                    // The last top-level node is the one the menu test sees as Exit. Enter is
                    // delivered by invoking the main window's private handler.
                    var tree = Field<TreeView>(forms.Last(), "treeList");
                    tree.SelectedNode = tree.Nodes[tree.Nodes.Count - 1];
                    forms.Last().GetType().GetMethod("TreeListEnterPressed", BindingFlags.NonPublic | BindingFlags.Instance)
                        .Invoke(forms.Last(), new object[] { tree, new KeyEventArgs(Keys.Return) });
                    step = 4;
                }
                else if (step == 4 && !(forms.Last() is MainForm))
                {
                    // Setting DialogResult on the modal confirmation closes it with Yes,
                    // confirming Exit.
                    forms.Last().DialogResult = DialogResult.Yes;
                    step = 5;
                }
            });
            RunClient(forms =>
            {
                if (step == 5 && SignIn(forms, "secret"))
                {
                    step = 6;
                }
                else if (step == 6 && forms.Last() is MainForm)
                {
                    // Passports the server's session manager still holds; 1 means the first run's
                    // session was logged out.
                    sessions = Global.Instance.ContainerAdapter.Resolve<Furious.Authentication.ISessionManager>().GetAllPassport().Count;
                    // Closing the main window ends the second run.
                    forms.Last().Close();
                    step = 7;
                }
            });

            Assert.That(accounts, Is.EqualTo("001 Account 001"));
            Assert.That(refusal, Does.Contain("Invalid user name or password of ERP account '001'"));
            Assert.That(passportUser, Is.EqualTo("admin"));
            // ExecuteScalar returns object, so Convert compares it as a number whatever integer
            // type comes back.
            Assert.That(Convert.ToInt32(accountQuery), Is.EqualTo(7));
            Assert.That(step, Is.EqualTo(7), "signed in again after leaving through Exit");
            Assert.That(sessions, Is.EqualTo(1), "the session left through Exit was logged out");
        }

        [Test]
        public void TheMainMenuIsTheServersFunctionalRowsAndOpensAFunctionThroughItsLoadAdapter()
        {
            var menu = new List<string>();
            string opened = null;
            int step = 0;
            RunClient(forms =>
            {
                if (step == 0 && SignIn(forms, "secret"))
                {
                    step = 1;
                }
                else if (step == 1 && forms.Last() is MainForm)
                {
                    var main = forms.Last();
                    var tree = Field<TreeView>(main, "treeList");
                    foreach (TreeNode node in tree.Nodes)
                        menu.Add(node.Text + "(" + string.Join(",", node.Nodes.Cast<TreeNode>().Select(n => n.Text)) + ")");
                    // The first child of the first group is the seeded function.
                    tree.SelectedNode = tree.Nodes[0].Nodes[0];
                    main.GetType().GetMethod("TreeListEnterPressed", BindingFlags.NonPublic | BindingFlags.Instance)
                        .Invoke(main, new object[] { tree, new KeyEventArgs(Keys.Return) });
                    step = 2;
                }
                else if (step == 2 && forms.Last() is ChildForm)
                {
                    // The key comes from the functional the ChildForm was opened with.
                    opened = ((ChildForm)forms.Last()).CurrentFunctionalInfo.Key;
                    forms.Last().Close();
                    step = 3;
                }
                else if (step == 3 && forms.Last() is MainForm)
                {
                    // Closing the main window ends the run.
                    forms.Last().Close();
                    step = 4;
                }
            });

            Assert.That(menu, Is.EqualTo(new[] { "仓库(库存查询)", "Exit()" }));
            Assert.That(opened, Is.EqualTo("StockQuery"));
        }
    }
}

/*
 * Drives admin and client screens through their real forms in one single-threaded fixture. Each
 * test builds a screen through a load adapter or directly, fills editors and clicks buttons found
 * by field name through DocumentScreensHost, then checks what landed in the host database, in
 * in-memory service doubles or in host.Messages. Modal dialogs are answered ahead of time by
 * Answer, which polls open forms on a timer and keeps any exception in answerFailure for the test
 * to assert once the blocking call returns. Account tests swap the container's IProxyFactory for
 * AccountServices so the account's ISingleDbAccess resolves to a temporary SQLite file, while the
 * settings and feedback tests install a fresh container and passport through LabelCloudClient.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraVerticalGrid.Rows;
using Furious.Common;
using Furious.Data;
using Furious.Proxys;
using NUnit.Framework;
using Selvirio.Business;
using Selvirio.UI.ReportSystem;
using Selvirio.UI.Logs;
using Unity;
using SelvirioTable = Selvirio.Common.IgnoreCaseHashtable;

namespace Selvirio.UI.Tests
{
    /// <summary>
    /// The 030 admin screens of part A's last groups as a user runs them against the SQLite schema: an SQL report designed
    /// with a parameter and run through its load adapter, a user added to an ERP account.
    /// </summary>
    [TestFixture, NonParallelizable, Apartment(System.Threading.ApartmentState.STA)]
    public class ReportLogsUsersTests
    {
        /// <summary>
        /// A fresh host per test, created in Start and disposed in Stop; its Messages and Rows are
        /// what the assertions read.
        /// </summary>
        private DocumentScreensHost host;
        /// <summary>
        /// Set when an Answer callback throws. An exception inside a timer tick would not reach the
        /// test, so it is checked after the call that showed the dialog returns.
        /// </summary>
        private Exception answerFailure;

        [SetUp]
        public void Start()
        {
            host = new DocumentScreensHost();
            // Reset so a failure kept by one test does not carry into the next.
            answerFailure = null;
        }

        [TearDown]
        public void Stop()
        {
            host.Dispose();
        }

        /// <summary>Answers the next dialog of type T when it shows, as its user would.</summary>
        private void Answer<T>(Action<T> answer) where T : Form
        {
            // Must be registered before the action that opens the dialog: ShowDialog blocks the
            // test thread, but its modal message loop still runs this WinForms timer, which checks
            // every 100 ms for a form of type T.
            var timer = new Timer { Interval = 100 };
            timer.Tick += (sender, e) =>
            {
                // Only visible forms count, so a hidden form of the same type left open is not
                // answered.
                T form = System.Windows.Forms.Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
                if (form == null) return;
                // Stopped before answering so the callback runs once; a second dialog of the same
                // type needs another Answer call.
                timer.Stop();
                // On failure the form is closed, ending its modal loop so the test thread resumes
                // and can assert answerFailure instead of waiting on a dialog nobody answers.
                try { answer(form); }
                catch (Exception ex) { answerFailure = ex; form.Close(); }
            };
            timer.Start();
        }

        /// <summary>
        /// Loads the screen through the given adapter, registers it with the host and activates it
        /// by the functional's Id, then pumps messages so its load handlers run before the test
        /// reads its fields.
        /// </summary>
        private IFunctional Open(ILoadAdapter adapter, FunctionalInfo functional)
        {
            IFunctional screen = adapter.LoadFunctional(functional);
            host.Host.Register(screen);
            host.Host.Active(functional.Id);
            System.Windows.Forms.Application.DoEvents();
            return screen;
        }

        private static TreeListNode Focus(Form form, TreeListNode node)
        {
            // Pumping messages after setting FocusedNode lets the form react to the new node, so a
            // following Frame call sees the frame that node shows.
            DocumentScreensHost.Field<TreeList>(form, "treeList").FocusedNode = node;
            System.Windows.Forms.Application.DoEvents();
            return node;
        }

        private static T Frame<T>(Form form) where T : FrameBase
        {
            // Reads the form's currentFrame field as T; it is meaningful after an action such as
            // AppendConfig, AppendParam or Focus has switched the frame.
            return DocumentScreensHost.Field<T>(form, "currentFrame");
        }

        private static void Type(object owner, string editor, object value)
        {
            // Sets EditValue on the editor found by field name in owner, which may be a form or a
            // frame, as typing into it would.
            DocumentScreensHost.Field<BaseEdit>(owner, editor).EditValue = value;
        }

        private ReportDesignForm OpenDesign()
        {
            // Uses the generic LoadAdapter with ReportDesignForm's assembly-qualified name; each
            // call creates a new designer instance.
            return (ReportDesignForm)Open(new LoadAdapter(), host.Functional("Func_ReportTemplate", typeof(ReportDesignForm).AssemblyQualifiedName));
        }

        /// <summary>Adds a report on t_Item and a value parameter to it; the parameter's name as given.</summary>
        private ReportDesignForm DesignReport(string paramName)
        {
            ReportDesignForm design = OpenDesign();
            // The name and script are set and saved first so the report exists before a parameter
            // is appended to it.
            DocumentScreensHost.Run(design, "AppendConfig");
            var config = Frame<ReportSystemConfigFrame>(design);
            Type(config, "txtChsName", "物料报表");
            // The script's @Number matches the parameter name the run test passes in, and its two
            // columns are the ones the column frame adds later.
            Type(config, "txtScript", "Select FNumber, FName From t_Item Where FNumber = @Number");
            DocumentScreensHost.Run(design, "Save");

            // The report just saved, still focused, takes its parameter at once.
            Answer<SelectParamTypeForm>(form => { form.SelectValue = 0; DocumentScreensHost.Field<SimpleButton>(form, "btnOK").PerformClick(); });
            // AppendParam shows SelectParamTypeForm modally; the Answer registered just before
            // picks SelectValue 0 and clicks OK.
            DocumentScreensHost.Run(design, "AppendParam");
            var param = Frame<ReportParamContainerFrame>(design);
            Type(param, "txtParamName", paramName);
            // All three language captions get the same text; the run test later expects it as the
            // caption of the query form's only row.
            foreach (string caption in new[] { "txtChsName", "txtChtName", "txtEnName" })
                Type(param, caption, "编号");
            // With paramName null this Save is expected to be refused, which the refusal test
            // checks through host.Messages.
            DocumentScreensHost.Run(design, "Save");
            return design;
        }

        [Test]
        public void ReportWithAParameterIsDesignedReopenedAndRun()
        {
            // Opened now, so the designer's script run and the report's load both reach this
            // database, where t_Item is created.
            ISingleDbAccess account = AccountDb(true);
            account.ExecuteNonQuery("Create Table t_Item (FNumber nvarchar(50), FName nvarchar(100))");
            // Two rows, so a run filtered by the parameter has exactly one row to return.
            account.ExecuteNonQuery("Insert Into t_Item Values ('1.01', 'Bolt'); Insert Into t_Item Values ('1.02', 'Nut')");
            ReportDesignForm design = DesignReport("@Number");
            Assert.IsEmpty(host.Messages, "the first report's parameter is saved");

            // The report's columns come from its script, run with its parameters empty.
            TreeListNode configNode = DocumentScreensHost.Field<TreeList>(design, "treeList").Nodes[0].Nodes[0];
            // Nodes[0].Nodes[0] is the saved report and its Nodes[1] the node showing
            // ReportSystemColumnsFrame; btnAddAll there is expected to add the script's columns,
            // FNumber then FName.
            Focus(design, configNode.Nodes[1]);
            DocumentScreensHost.Field<SimpleButton>(Frame<ReportSystemColumnsFrame>(design), "btnAddAll").PerformClick();
            DocumentScreensHost.Run(design, "Save");
            Assert.IsEmpty(host.Messages);
            design.Close();

            DataTable param = host.Rows("Select * From T_ReportSystem_Param");
            Assert.AreEqual(1, param.Rows.Count);
            Assert.AreEqual("@Number", param.Rows[0]["FParamName"]);
            Assert.AreEqual(6, Convert.ToInt32(param.Rows[0]["FValueType"]), "a string value");
            DataTable columns = host.Rows("Select FColumnName From T_ReportSystem_Column Order By FOrder");
            // Ordered by FOrder, so the columns must be stored in script order.
            Assert.AreEqual(new[] { "FNumber", "FName" }, columns.Rows.Cast<DataRow>().Select(r => r[0]).ToArray());

            // Reopened, the designer shows the report with its parameter.
            design = OpenDesign();
            TreeListNode report = DocumentScreensHost.Field<TreeList>(design, "treeList").Nodes[0].Nodes[0];
            Assert.AreEqual("物料报表", report["FCaption"]);
            // The report's first child holds its parameters, so exactly one is expected after
            // reopening.
            Assert.AreEqual(1, report.Nodes[0].Nodes.Count);
            design.Close();

            // The report menu lists it under its group; opened, it asks for the parameter and shows the rows found.
            FunctionalInfo reports = host.Functional("Func_SqlReport", "");
            var adapter = new SqlReportLoadAdapter();
            // The auth info names the host's account, the same number AccountServices maps to the
            // temporary database.
            FuncationalGroupInfo group = adapter.GetExtendFunctionals(new SelvirioAuthInfo { UserId = "admin", ErpAccountNumber = DocumentScreensHost.Account }, reports);
            // Single fails unless exactly one report is listed under the group.
            FunctionalInfo child = group.ChildFunctionals.Single();
            Assert.AreEqual("物料报表", child.Properties["FChsName"]);
            // Registered before Open because loading the report shows QueryValuesBuilderForm
            // modally for its one parameter; the answer enters the value of the second t_Item row.
            Answer<QueryValuesBuilderForm>(form =>
            {
                var row = (EditorRow)form.vgProperites.Rows.Single();
                Assert.AreEqual("编号", row.Properties.Caption);
                row.Properties.Value = "1.02";
                DocumentScreensHost.Field<SimpleButton>(form, "btnOK").PerformClick();
            });
            var screen = (ReportSystemForm)Open(adapter, child);
            var grid = DocumentScreensHost.Field<DevExpress.XtraGrid.GridControl>(screen, "gridSourceTable");
            // Waits up to 50 rounds of 100 ms, about five seconds, pumping messages each time,
            // since the rows may arrive after Open returns.
            for (int i = 0; i < 50 && grid.DataSource == null; i++)
            {
                System.Threading.Thread.Sleep(100);
                System.Windows.Forms.Application.DoEvents();
            }
            // Checked after the wait so an assertion that failed inside the dialog answer is
            // reported here.
            Assert.IsNull(answerFailure);
            var table = DocumentScreensHost.Field<DataTable>(screen, "currentTable");
            Assert.AreEqual(1, table.Rows.Count);
            Assert.AreEqual("Nut", table.Rows[0]["FName"]);
            screen.Close();
        }

        [Test]
        public void ReportParameterIsRefusedWithoutANameAndTheNextIsSavedWithItsScript()
        {
            // With a null name the parameter's Save is expected to fail with a message naming the
            // parameter name field and leave T_ReportSystem_Param empty.
            ReportDesignForm design = DesignReport(null);
            Assert.That(host.Messages, Has.Some.Contains("参数名称"));
            Assert.AreEqual(0, host.Rows("Select * From T_ReportSystem_Param").Rows.Count);
            // The same parameter frame is still showing, so naming it and saving again stores the
            // first parameter.
            Type(Frame<ReportParamContainerFrame>(design), "txtParamName", "@Number");
            DocumentScreensHost.Run(design, "Save");

            // A second parameter, whose value a script gives: the one being edited is the one saved.
            Answer<SelectParamTypeForm>(form => { form.SelectValue = 2; DocumentScreensHost.Field<SimpleButton>(form, "btnOK").PerformClick(); });
            // SelectValue 2 picks the kind whose value comes from a script; the query below
            // expects it stored as FParamType 2, with an FPythonParamFrame nested inside the
            // parameter frame.
            DocumentScreensHost.Run(design, "AppendParam");
            var param = Frame<ReportParamContainerFrame>(design);
            Type(param, "txtParamName", "@Today");
            foreach (string caption in new[] { "txtChsName", "txtChtName", "txtEnName" })
                Type(param, caption, "日期");
            // The nested frame is reached through the parameter frame's own currentFrame field.
            Type(DocumentScreensHost.Field<FPythonParamFrame>(param, "currentFrame"), "txtScript", "'2014-08-08'");
            DocumentScreensHost.Run(design, "Save");
            design.Close();

            // The left join keeps the first parameter, which has no script row, and FOrder puts it
            // first.
            DataTable saved = host.Rows(@"Select p.FParamName, p.FParamType, s.FScript From T_ReportSystem_Param p
                Left Join T_ReportSystem_Param_Python s On s.FParamID = p.FRowID Order By p.FOrder");
            Assert.AreEqual(new object[] { "@Number", "@Today" }, saved.Rows.Cast<DataRow>().Select(r => r["FParamName"]).ToArray());
            Assert.AreEqual(2, Convert.ToInt32(saved.Rows[1]["FParamType"]));
            Assert.AreEqual("'2014-08-08'", saved.Rows[1]["FScript"]);
            // One config row only: the refused save and the retry did not add another report.
            Assert.AreEqual(1, host.Rows("Select * From T_ReportSystem_Config").Rows.Count);
        }

        /// <summary>
        /// The account's own database (023's ErpAccount.sqlite.sql), which the client reaches by the account number as the
        /// proxies' service key once the server has opened it (IMiddleAdapter); every other service stays the host's.
        /// With opened, the server has it open already (the account's business, 029 BusinessBase, opens it on first use).
        /// </summary>
        private ISingleDbAccess AccountDb(bool opened)
        {
            // A new file name per call, so each test gets its own account data; BinaryGUID=False
            // makes SQLite store GUIDs as text.
            string file = Path.Combine(Path.GetTempPath(), "ui-account-" + Guid.NewGuid().ToString("N") + ".db3");
            var db = new Furious.Data.SingleDbAccess("Data Source=" + file + ";BinaryGUID=False;", new DbAccess(new SqliteDbFactory()));
            // The account schema script from the output folder's Schema directory is run before
            // any test rows are inserted.
            db.ExecuteNonQuery(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Schema", "ErpAccount.sqlite.sql")));
            IUnityContainer container = Furious.Common.Global.Instance.UnityContainer;
            // Wraps the container's current IProxyFactory, so every lookup AccountServices does
            // not answer itself falls through to it.
            var services = new AccountServices(container.Resolve<IProxyFactory>(), db);
            // With opened false, the account's ISingleDbAccess goes to the wrapped factory until
            // InitializeAccountDbAccess is called with the account number.
            if (opened) services.InitializeAccountDbAccess(DocumentScreensHost.Account);
            // Replaces the IProxyFactory instance resolved above for the rest of the test.
            container.RegisterInstance<IProxyFactory>(services);
            return db;
        }

        /// <summary>
        /// One object serves as both IProxyFactory and IMiddleAdapter: resolving IMiddleAdapter
        /// returns itself, so an InitializeAccountDbAccess call made through the proxies sets
        /// opened here. Members the tests do not use throw NotSupportedException.
        /// </summary>
        private sealed class AccountServices : IProxyFactory, IMiddleAdapter
        {
            private readonly IProxyFactory services;
            private readonly ISingleDbAccess account;
            /// <summary>
            /// Once true it stays true; the |= below never clears it.
            /// </summary>
            private bool opened;
            public AccountServices(IProxyFactory services, ISingleDbAccess account) { this.services = services; this.account = account; }
            public object ResolveProxy(Type t, string serviceKey)
            {
                if (t == typeof(IMiddleAdapter)) return this;
                // Only ISingleDbAccess with exactly the account number, and only after opening,
                // gets the temporary database; any other type or key goes to the wrapped factory.
                return t == typeof(ISingleDbAccess) && serviceKey == DocumentScreensHost.Account && opened ? account : services.ResolveProxy(t, serviceKey);
            }
            /// <summary>
            /// Any other account number leaves opened unchanged.
            /// </summary>
            public void InitializeAccountDbAccess(string accountNumber) { opened |= accountNumber == DocumentScreensHost.Account; }
            public IList<ErpAccountInfo> GetAvailableErpAccounts() { throw new NotSupportedException(); }
            public IList<ErpAccountInfo> GetAllErpAccountsInSystem() { throw new NotSupportedException(); }
            public Furious.Authentication.Passport LoginSystem(SelvirioAuthInfo authInfo, Furious.Authentication.Session session) { throw new NotSupportedException(); }
            public SelvirioAuthInfo CreateAuthInfo(ErpAccountInfo accountInfo, string userName, string password) { throw new NotSupportedException(); }
            /// <summary>
            /// The keyless overloads pass a null serviceKey to the keyed lookup.
            /// </summary>
            public object ResolveProxy(Type t) { return ResolveProxy(t, null); }
            public T ResolveProxy<T>(string serviceKey) { return (T)ResolveProxy(typeof(T), serviceKey); }
            public T ResolveProxy<T>() { return (T)ResolveProxy(typeof(T)); }
        }

        [Test]
        public void UserOfTheAccountIsAddedOnceAndGivenARole()
        {
            // Opened false: the two users go straight into the account's t_User, and both are
            // expected to be offered, so the user screen must open the account through
            // IMiddleAdapter before listing them.
            AccountDb(false).ExecuteNonQuery("Insert Into t_User (FUserID, FName) Values (1, 'alice'); Insert Into t_User (FUserID, FName) Values (2, 'bob')");
            var users = (UserManagerForm)Open(new LoadAdapter(), host.Functional("Func_Users", typeof(UserManagerForm).AssemblyQualifiedName));

            var offered = new List<string>();
            // Collects every offered name and checks only the first, so the list's order and
            // content are asserted after Append returns.
            Answer<UserSelectForm>(form =>
            {
                var list = DocumentScreensHost.Field<CheckedListBoxControl>(form, "lstUsers");
                offered.AddRange(Enumerable.Range(0, list.Items.Count).Select(i => (string)list.Items[i].Value));
                list.SetItemChecked(0, true);
                DocumentScreensHost.Field<SimpleButton>(form, "btnOK").PerformClick();
            });
            // Append shows UserSelectForm modally; the answer above runs inside this call.
            DocumentScreensHost.Run(users, "Append");
            Assert.IsNull(answerFailure);
            Assert.AreEqual(new[] { "alice", "bob" }, offered);

            // The join checks that the new host user row points to the ERP instance whose FNumber
            // is the account number.
            DataTable saved = host.Rows("Select t1.FName, t2.FNumber From T_User t1 Inner Join T_ErpInstance t2 On t2.FRowID = t1.FInstanceID");
            Assert.AreEqual(1, saved.Rows.Count);
            Assert.AreEqual("alice", saved.Rows[0]["FName"]);
            Assert.AreEqual(DocumentScreensHost.Account, saved.Rows[0]["FNumber"]);

            offered.Clear();
            // This time the dialog is closed without OK; only the user not yet added should be
            // offered, and T_User should stay at one row.
            Answer<UserSelectForm>(form =>
            {
                var list = DocumentScreensHost.Field<CheckedListBoxControl>(form, "lstUsers");
                offered.AddRange(Enumerable.Range(0, list.Items.Count).Select(i => (string)list.Items[i].Value));
                form.Close();
            });
            DocumentScreensHost.Run(users, "Append");
            Assert.AreEqual(new[] { "bob" }, offered);
            Assert.AreEqual(1, host.Rows("Select * From T_User").Rows.Count);
            users.Close();

            // The role manager gives a role the user.
            host.Insert("T_Role", new IgnoreCaseHashtable { { "FRowID", Guid.NewGuid() }, { "FChsName", "仓管员" }, { "FChtName", "倉管員" },
                { "FEnName", "Storekeeper" }, { "FIsSystem", false }, { "FIsDisabled", false } });
            // The role inserted above straight into the host database is the one the role manager
            // is expected to show as its first tree node.
            var roles = (RoleManagerForm)Open(new LoadAdapter(), host.Functional("Func_Roles", typeof(RoleManagerForm).AssemblyQualifiedName));
            TreeListNode role = DocumentScreensHost.Field<TreeList>(roles, "treeList").Nodes[0];
            // Focusing the role's first child shows RoleManagerUserFrame, whose first candidate is
            // expected to be the user added above.
            Focus(roles, role.Nodes[0]);
            // Checking the candidate and saving is expected to write one T_RoleMapping row linking
            // role and user, as the join below reads back.
            DocumentScreensHost.Field<CheckedListBox>(Frame<RoleManagerUserFrame>(roles), "lstCandidates").SetItemChecked(0, true);
            DocumentScreensHost.Run(roles, "Save");
            roles.Close();
            Assert.IsEmpty(host.Messages);
            DataTable granted = host.Rows(@"Select r.FChsName, u.FName From T_RoleMapping m
                Inner Join T_Role r On r.FRowID = m.FRoleID Inner Join T_User u On u.FRowID = m.FUserID");
            Assert.AreEqual(1, granted.Rows.Count);
            Assert.AreEqual("仓管员", granted.Rows[0]["FChsName"]);
            Assert.AreEqual("alice", granted.Rows[0]["FName"]);
        }

        /// <summary>The LabelCloud server's domain service, as the client reaches it ("ServerObj"): configs kept per domain.</summary>
        private sealed class DomainServer : IDomainService
        {
            /// <summary>
            /// Keyed by domain number; an unknown number gets a new empty table rather than an
            /// error.
            /// </summary>
            public readonly Dictionary<string, SelvirioTable> Configs = new Dictionary<string, SelvirioTable>();
            /// <summary>
            /// Each posted feedback text, in posting order.
            /// </summary>
            public readonly List<string> Freebacks = new List<string>();
            public SelvirioTable GetDomainConfig(string domainNumber) { return Configs.TryGetValue(domainNumber, out SelvirioTable config) ? config : new SelvirioTable(); }
            /// <summary>
            /// Replaces the whole table for the domain, so the test reads back exactly what the
            /// form sent.
            /// </summary>
            public void SaveDomainConfig(string domainNumber, SelvirioTable config) { Configs[domainNumber] = config; }
            public void PostFreeback(string freebackInfo) { Freebacks.Add(freebackInfo); }
            public SelvirioTable GetDomainDetailByNumber(string domainNumber) { throw new NotSupportedException(); }
            public IList<string> GetDomainHonor(string domainNumber) { throw new NotSupportedException(); }
            public long GetDomainLabelCount(string domainNumber) { throw new NotSupportedException(); }
            public void ConfirmInvitation(string invitationCode, string domainNumber) { throw new NotSupportedException(); }
            public string CreateDomain(SelvirioTable domainProperty) { throw new NotSupportedException(); }
            public byte[] GetRsaPrivateKey(string loginMail) { throw new NotSupportedException(); }
        }

        /// <summary>The client's language texts ("LocalObj"), one table per language.</summary>
        private sealed class LangTexts : Selvirio.Common.ILangService
        {
            /// <summary>
            /// Only zh-CN starts with a text; en-US starts empty, so only the editor's save can
            /// fill it.
            /// </summary>
            public readonly Dictionary<string, Dictionary<string, string>> Texts = new Dictionary<string, Dictionary<string, string>>
            {
                { "zh-CN", new Dictionary<string, string> { { "Freeback_Title", "意见反馈" } } }, { "en-US", new Dictionary<string, string>() }
            };
            /// <summary>
            /// The key-only form always reads zh-CN.
            /// </summary>
            public string GetStringByLang(string key) { return GetStringByLang("zh-CN", key, false); }
            public string GetStringByLang(string langCode, string key, bool throwError)
            {
                // An unknown key comes back as the text itself; an unknown language code makes the
                // dictionary indexer throw KeyNotFoundException, whatever throwError says.
                return Texts[langCode].TryGetValue(key, out string text) ? text : key;
            }
            /// <summary>
            /// The domain number plays no part in the lookup.
            /// </summary>
            public string GetStringByLang(string domainNumber, string langCode, string key, bool throwError) { return GetStringByLang(langCode, key, throwError); }
            /// <summary>
            /// Adds or overwrites the text; a language missing from Texts throws.
            /// </summary>
            public void WriteStringByLang(string langCode, string key, string langString) { Texts[langCode][key] = langString; }
            public SelvirioTable GetSuportLanguages() { return new SelvirioTable { { "zh-CN", "简体中文" }, { "en-US", "English" } }; }
        }

        /// <summary>The LabelCloud client's container and passport (a domain user) for its forms.</summary>
        private IUnityContainer LabelCloudClient(bool isAdmin)
        {
            // A new container each call, set into Global's Container property by reflection, so
            // registrations from an earlier call do not carry over.
            var container = new UnityContainer();
            typeof(Selvirio.Common.Global).GetProperty("Container").SetValue(Selvirio.Common.Global.Instance, container);
            var passport = new Selvirio.Authentication.Passport();
            // In the settings test IsAdmin decides whether the domain group is visible;
            // DomainNumber D01 matches the key DomainServer holds configs under.
            passport.Properties["IsAdmin"] = isAdmin;
            passport.Properties["DomainNumber"] = "D01";
            Selvirio.Common.Global.Instance["Passport"] = passport;
            return container;
        }

        private static T Show<T>(T form) where T : Form
        {
            // Shown modelessly and pumped once so the form's Load handlers run before its fields
            // are read.
            form.Show();
            System.Windows.Forms.Application.DoEvents();
            return form;
        }

        [Test]
        public void SystemSettingsAreSavedToTheDomainAndLocallyAndTheLogWindowShowsTheLog()
        {
            var domain = new DomainServer();
            // Two values, so the test can check the form shows one and keeps the other it never
            // touches.
            domain.Configs["D01"] = new SelvirioTable { { "PaperWidth", 8.0 }, { "LabelDeleteDay", 3 } };
            LabelCloudClient(true).RegisterInstance<IDomainService>("ServerObj", domain);
            // The form also writes this per-user file; its previous content is kept and restored
            // in finally so the machine's settings are left as they were.
            string localFile = Path.Combine(Selvirio.Common.Global.CurrentUserAppDataDir, "LocalUserSetting.json");
            string saved = File.Exists(localFile) ? File.ReadAllText(localFile) : null;
            try
            {
                SystemConfigForm form = Show(new SystemConfigForm());
                Assert.AreEqual(8m, Convert.ToDecimal(DocumentScreensHost.Field<BaseEdit>(form, "spPaperWidth").EditValue));
                Type(form, "spPaperWidth", 10m);
                Type(form, "chkGridOrder", true);
                DocumentScreensHost.Field<SimpleButton>(form, "btnConfirm").PerformClick();
                // btnConfirm is expected to set DialogResult.OK even though the form was shown
                // modelessly.
                Assert.AreEqual(DialogResult.OK, form.DialogResult);
                form.Close();
                Assert.AreEqual(10m, Convert.ToDecimal(domain.Configs["D01"]["PaperWidth"]));
                // LabelDeleteDay was never edited yet survives the save, so the saved table must
                // carry the loaded values along with the changes.
                Assert.AreEqual(3, Convert.ToInt32(domain.Configs["D01"]["LabelDeleteDay"]));

                // Reopened by a user who is no administrator: the local settings as saved, the domain's hidden.
                LabelCloudClient(false).RegisterInstance<IDomainService>("ServerObj", domain);
                // chkGridOrder is expected to come back from the local file, while the domain
                // group is hidden for a non-admin.
                form = Show(new SystemConfigForm());
                Assert.AreEqual(true, DocumentScreensHost.Field<BaseEdit>(form, "chkGridOrder").EditValue);
                Assert.IsFalse(DocumentScreensHost.Field<Control>(form, "groupControl1").Visible);
                form.Close();
            }
            finally
            {
                // A file that did not exist before is deleted; otherwise its old text is written
                // back.
                if (saved == null) File.Delete(localFile); else File.WriteAllText(localFile, saved);
            }

            // The debug log window shows what the client logs while it is open.
            LogsForm logs = Show(new LogsForm());
            // Logged after the window is open; the form's single MemoEdit is expected to show it
            // after one message pump.
            log4net.LogManager.GetLogger(typeof(ReportLogsUsersTests)).Error("printer offline");
            System.Windows.Forms.Application.DoEvents();
            StringAssert.Contains("printer offline", logs.Controls.OfType<MemoEdit>().Single().Text);
            logs.Close();
            Assert.IsEmpty(host.Messages);
        }

        [Test]
        public void FeedbackIsPostedOnlyWithTextAndLanguageTextsAreEditedByKey()
        {
            var domain = new DomainServer();
            var lang = new LangTexts();
            // Non-admin passport; LangTexts under LocalObj supplies the feedback title in zh-CN.
            IUnityContainer container = LabelCloudClient(false);
            container.RegisterInstance<IDomainService>("ServerObj", domain);
            container.RegisterInstance<Selvirio.Common.ILangService>("LocalObj", lang);

            // As the client's commands (open mode 6) show them.
            Answer<FreebackForm>(feedback =>
            {
                Assert.AreEqual("意见反馈", feedback.Text, "the title in the client's language");
                var confirm = DocumentScreensHost.Field<SimpleButton>(feedback, "btnConfirm");
                // The first click with an empty box must post nothing, and its message shows as
                // the key Freeback_Info1 because LangTexts returns unknown keys unchanged.
                confirm.PerformClick();
                Assert.IsEmpty(domain.Freebacks);
                Assert.AreEqual(new[] { "Freeback_Info1" }, host.Messages, "empty feedback refused");
                Type(feedback, "txtFreeback", "Print faster, please");
                confirm.PerformClick();
            });
            // Execute shows the form modally, so the Answer callback above runs before it returns.
            new FreebackCommand().Execute(null);
            Assert.IsNull(answerFailure);
            Assert.AreEqual(new[] { "Print faster, please" }, domain.Freebacks);

            Answer<LanguageEditorForm>(editor =>
            {
                var strings = (DataTable)DocumentScreensHost.Field<DevExpress.XtraGrid.GridControl>(editor, "gridStrings").DataSource;
                // Saving before a key is entered is expected to be refused with a message about
                // the key.
                DocumentScreensHost.Field<SimpleButton>(editor, "btnSave").PerformClick();
                StringAssert.Contains("键值", host.Messages.Last(), "no key, nothing saved");
                Type(editor, "txtKey", "Freeback_Title");
                // btnLoad fills the grid's DataTable with one row per language for the key; the
                // test then edits that same table in place.
                DocumentScreensHost.Field<SimpleButton>(editor, "btnLoad").PerformClick();
                Assert.AreEqual("意见反馈", strings.Select("FLangCode = 'zh-CN'")[0]["FLangString"]);
                strings.Select("FLangCode = 'en-US'")[0]["FLangString"] = "Feedback";
                // The save is expected to reach LangTexts through WriteStringByLang, setting the
                // en-US text and leaving the zh-CN one as loaded.
                DocumentScreensHost.Field<SimpleButton>(editor, "btnSave").PerformClick();
                editor.Close();
            });
            new LanguageEditorCommand().Execute(null);
            Assert.IsNull(answerFailure);
            Assert.AreEqual("Feedback", lang.Texts["en-US"]["Freeback_Title"]);
            Assert.AreEqual("意见反馈", lang.Texts["zh-CN"]["Freeback_Title"]);
        }
    }
}

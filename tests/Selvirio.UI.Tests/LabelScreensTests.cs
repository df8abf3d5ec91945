/*
 * Opens label screens the way the client opens a function, through FunctionPage, against a
 * ServerHost running in this process, and checks what they list, save, preview and print.
 * StartLabelCloudServer, ServeThisThread and StopLabelCloudServer are shared with
 * LabelCloudServicesTests and must be called in that order around every test. Tests seed the
 * server's tables with SQL, push query-source rows and set the print-label module's expiry in the
 * Mongo store. They then run screen actions with FunctionPage.Run and work in dialogs through
 * FunctionPage.Answer; every other dialog is recorded in Shown and closed by the page's timer.
 * Only tests that need a real session call SignIn.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraTreeList;
using LabelCloud.Business.AppPlugs;
using LabelCloud.Server;
using NUnit.Framework;
using Selvirio.Authentication;
using Selvirio.Business;
using ActionEventArgs = Selvirio.Common.ActionEventArgs;
using ActionHandler = Selvirio.Common.ActionHandler;
using ActionInfo = Selvirio.Common.ActionInfo;
using FunctionalInfo = Selvirio.Common.FunctionalInfo;
using IFormHelper = Selvirio.Common.IFormHelper;
using IFunctional = Selvirio.Common.IFunctional;
using IFunctionalContainer = Selvirio.Common.IFunctionalContainer;
using Constants = Selvirio.Business.Constants;
using Selvirio.Common;
using Selvirio.Communication;
using Selvirio.Data;
using Unity;

namespace Selvirio.UI.Tests
{
    /// <summary>
    /// The LabelCloud label screens opened as the LabelCloud client opens a function (its type string
    /// "Ns.Type, Asm|key=val…" resolved to a MdiChildControl and hosted by a page), with the LabelCloud
    /// server stand-in's services in this process.
    /// </summary>
    [TestFixture, NonParallelizable]
    public class LabelScreensTests
    {
        /// <summary>
        /// Differs from LabelCloudServicesTests' domain, and TearDown deletes this domain's folder
        /// under Global.CurrentDirectory.
        /// </summary>
        private const string Domain = "90000002";
        // One folder for the fixture's servers (each test's server starts afresh in it).
        private readonly string folder = Path.Combine(Path.GetTempPath(), "labels-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Replaced in every SetUp, so ServerDb and the server's data are valid only between SetUp
        /// and TearDown.
        /// </summary>
        private ServerHost server;
        private ISingleDbAccess ServerDb { get { return server.Data.Db; } }
        /// <summary>
        /// Resolved without a name, unlike the services resolved under "ServerObj"; it holds the
        /// Modules and LabelDocs documents.
        /// </summary>
        private MongoAccessBase Store { get { return Global.Instance.Container.Resolve<MongoAccessBase>(); } }

        [SetUp]
        public void StartServer()
        {
            // Every test starts as the master admin named Admin in zh-CN; SignIn later replaces
            // this Passport with the one Login returns.
            server = StartLabelCloudServer(folder);
            var passport = new Passport();
            passport.Properties["DomainNumber"] = Domain;
            passport.Properties["UserName"] = "Admin";
            passport.Properties["IsMasterAdmin"] = true;
            passport.Properties["Language"] = "zh-CN";
            Global.Instance["Passport"] = passport;
            ServeThisThread();
        }

        /// <summary>
        /// The server stand-in in this process, and the client's part: its language; it keeps no container of the older
        /// (Furious) generation, which other fixtures' hosts set.
        /// </summary>
        internal static ServerHost StartLabelCloudServer(string folder)
        {
            // FreePort picks the listening port, and the server keeps its data in the data
            // subfolder of folder.
            var server = new ServerHost("ServiceCenter", "127.0.0.1", Selvirio.Tests.ServerHost.FreePort(), Path.Combine(folder, "data"));
            server.Start();
            Furious.Common.Global.Instance.ContainerAdapter = null;
            // The client's language lookups go to LocalLangService, registered under the name
            // "LocalObj".
            Global.Instance.Container.RegisterType<ILangService, LocalLangService>("LocalObj");
            return server;
        }

        /// <summary>What follows runs as the server runs the client's calls (the client's request context on this thread).</summary>
        internal static void ServeThisThread()
        {
            // Request's private contextInfo field is filled by reflection with a fresh context
            // record, created from a null argument.
            var request = new Request();
            typeof(Request).GetField("contextInfo", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                .SetValue(request, new ContextFactory().CreateContextRecord(null));
            // The request is attached only to the calling thread, so tests must make their service
            // calls on this thread; StopLabelCloudServer detaches it.
            new ServicePortal(Global.Instance.Container).AppendCurrentThreadRequest(request);
        }

        [TearDown]
        public void StopServer()
        {
            StopLabelCloudServer(server, folder, Domain);
        }

        /// <summary>Closes the screens, stops the server stand-in and removes its folder and the domain's files beside the client.</summary>
        internal static void StopLabelCloudServer(ServerHost server, string folder, string domain)
        {
            // OpenForms is copied with ToList first, because disposing a form removes it from that
            // collection while it is being enumerated.
            foreach (var form in System.Windows.Forms.Application.OpenForms.Cast<Form>().ToList()) form.Dispose();
            new ServicePortal(Global.Instance.Container).RemoveCurrentThreadRequest();
            // Replaces the instance SignIn registered with a new one on which Connected has not
            // been called.
            Global.Instance.Container.RegisterInstance<IConnectionStatusNotify>(new ConnectionStatusNotify());
            server.Dispose();
            Global.Instance.Properties.Remove("Passport");
            Directory.Delete(folder, true);
            // The domain's folder beside the client is deleted only if a screen created it.
            if (Directory.Exists(Path.Combine(Global.CurrentDirectory, "Domains", domain)))
                Directory.Delete(Path.Combine(Global.CurrentDirectory, "Domains", domain), true);
        }

        /// <summary>The user signs in at the server as the client does, and the server then runs the client's calls in its session.</summary>
        private void SignIn()
        {
            // Seeds the domain and an admin user whose password matches the Login call below.
            ServerDb.ExecuteNonQuery("insert into t_domains (FNumber, FName) values (@d, 'Demo'); insert into t_users (FUserId, FDomainNumber, FUserName, FPassword, FIsAdmin) values ('admin@demo', @d, 'Admin', 'secret', 1)",
                new IgnoreCaseHashtable("@d", Domain));
            // The link is marked connected and registered before Login is called.
            var link = new ConnectionStatusNotify();
            link.Connected();
            Global.Instance.Container.RegisterInstance<IConnectionStatusNotify>(link);
            // Login's result replaces SetUp's Passport, and a new request context is attached to
            // the thread after it.
            Global.Instance["Passport"] = Global.Instance.Container.Resolve<ISessionManager>("ServerObj").Login("Client", "admin@demo", "secret", "zh-CN");
            ServeThisThread();
        }

        /// <summary>
        /// The client's WinForms page (FOpenMode 3): resolves the type string, creates the control, hands it
        /// the function's record and arguments and initializes it, then shows it.
        /// </summary>
        internal class FunctionPage : Form, IFunctionalContainer
        {
            /// <summary>
            /// A WinForms Timer ticks through the message loop, so it also fires while a modal
            /// dialog's own loop blocks a screen's call.
            /// </summary>
            private readonly Timer watcher = new Timer { Interval = 200 };

            /// <summary>What each dialog the screen opened showed (it is closed or cancelled at once, as a user would).</summary>
            public readonly List<string> Shown = new List<string>();

            /// <summary>A dialog the test works in itself (true when it takes it); the others are closed or cancelled.</summary>
            public Func<Form, bool> Answer = form => false;

            public FunctionPage(IgnoreCaseHashtable function)
            {
                watcher.Tick += (sender, e) =>
                {
                    // Checks every open form except the page. A form Answer takes stays open and
                    // is offered to Answer again on each tick, which is why the answers in this
                    // file guard themselves with a flag or a set.
                    foreach (var form in System.Windows.Forms.Application.OpenForms.Cast<Form>().Where(f => f != this).ToList())
                    {
                        if (Answer(form)) continue;
                        Shown.Add(LabelScreensTests.Shown(form));
                        // A message box is closed, any other dialog cancelled.
                        if (form.GetType().Name == "MessageBoxForm") form.Close(); else form.DialogResult = DialogResult.Cancel;
                    }
                };
                watcher.Start();
                // runArgs carries the control's type under __typeName__. It is also stored on the
                // record as FunctionRunArgs and copied into the control's FunctionalArgs.
                var runArgs = Global.ConvertClassType(function.GetString("FFullTypeName"));
                var control = (MdiChildControl)Activator.CreateInstance(Global.GetAssemblyType(runArgs.GetString("__typeName__")));
                var info = new FunctionalInfo { Id = function.GetValue<Guid>("FRowID"), Key = function.GetString("FNumber"), Caption = function.GetString("FNumber") };
                // Every record handed in must carry Permiss with bool values; any other value type
                // makes the cast throw.
                foreach (var key in function.GetValue<IgnoreCaseHashtable>("Permiss"))
                    info.Permissions.Add(key.Key, (bool)key.Value);
                function["FunctionRunArgs"] = runArgs;
                // Set before Initialization, so the container members below, which all delegate to
                // CurrentFunctional, already work while the control initializes.
                CurrentFunctional = control;
                control.FunctionalInfo = function;
                control.FunctionalArgs.CopyFrom(runArgs);
                control.Initialization(info, this);
                Controls.Add(control);
                Width = 1000;
                Height = 700;
                // The page is shown and pumped once, so the control's load work runs before the
                // constructor returns.
                Show();
                System.Windows.Forms.Application.DoEvents();
            }

            public MdiChildControl Control { get { return (MdiChildControl)CurrentFunctional; } }

            /// <summary>Runs an action as the page's toolbar does.</summary>
            public void Run(string key)
            {
                // Takes the first action with this key across all action groups; First throws if
                // the screen defines no such action.
                var action = CurrentFunctional.CurrentFunctionalInfo.ActionGroups.SelectMany(g => g.Values).First(a => a.Key == key);
                // Fails with the key as its message when the screen reports the action as
                // unusable.
                Assert.That(CurrentFunctional.OnCanUseAction(action), Is.True, key);
                CurrentFunctional.ActionHandlers[key](CurrentFunctional, new ActionEventArgs(action));
                // Pumps messages once more so that work the handler posted, such as dialogs and
                // their closing by the watcher, runs before Run returns.
                System.Windows.Forms.Application.DoEvents();
            }

            protected override void Dispose(bool disposing)
            {
                // Disposing the watcher stops its ticks, so no dialog is closed after the page is
                // gone.
                if (disposing) watcher.Dispose();
                base.Dispose(disposing);
            }

            /// <summary>
            /// All IFunctionalContainer members delegate to the hosted control, except
            /// BuildCurrentUI, Initialization and Active, which do nothing.
            /// </summary>
            public IFunctional CurrentFunctional { get; private set; }
            public void BuildCurrentUI() { }
            public bool IsReleased { get { return CurrentFunctional.IsReleased; } }
            public FunctionalInfo CurrentFunctionalInfo { get { return CurrentFunctional.CurrentFunctionalInfo; } }
            public IgnoreCaseHashtable FunctionalArgs { get { return CurrentFunctional.FunctionalArgs; } }
            public IFunctionalContainer FunctionalContainer { get { return this; } }
            public IgnoreCaseDictionary<ActionHandler> ActionHandlers { get { return CurrentFunctional.ActionHandlers; } }
            public IList<IFormHelper> CurrentHelpers { get { return CurrentFunctional.CurrentHelpers; } }
            public bool OnCanUseAction(ActionInfo actionInfo) { return CurrentFunctional.OnCanUseAction(actionInfo); }
            public void Initialization(FunctionalInfo functionalInfo, IFunctionalContainer container) { }
            public void Active() { }
            public bool Release() { return CurrentFunctional.Release(); }
        }

        /// <summary>
        /// Inserts the row with each key turned into an @ parameter, then reads the whole row back
        /// so the record carries every column of t_functional.
        /// </summary>
        private IgnoreCaseHashtable AddFunction(string number, string typeString, Guid instanceId)
        {
            var row = new IgnoreCaseHashtable { { "FRowID", Guid.NewGuid() }, { "FNumber", number }, { "FFullTypeName", typeString }, { "FInstanceId", instanceId }, { "FOrder", 1 } };
            ServerDb.ExecuteNonQuery("insert into t_functional (FRowID, FNumber, FFullTypeName, FInstanceId, FOrder) values (@FRowID, @FNumber, @FFullTypeName, @FInstanceId, @FOrder)",
                new IgnoreCaseHashtable(row.ToDictionary(p => "@" + p.Key, p => p.Value)));
            var function = ServerDb.ExecuteDbRecord("select * from t_functional where FNumber = @n", new IgnoreCaseHashtable("@n", number));
            // The user's permissions on it, as the server's function list hands them on.
            function["Permiss"] = new IgnoreCaseHashtable { { "CanAdd", true }, { "CanModify", true }, { "CanDelete", true }, { "CanPrint", true } };
            return function;
        }

        /// <summary>
        /// Yields matches depth-first, each parent before its descendants, including matches nested
        /// inside other matches; parent itself is never yielded.
        /// </summary>
        internal static IEnumerable<T> All<T>(Control parent) where T : Control
        {
            foreach (Control child in parent.Controls)
            {
                if (child is T) yield return (T)child;
                foreach (var inner in All<T>(child)) yield return inner;
            }
        }

        /// <summary>A base-label schema (T_BaseDataSchema) with a key text field and a number field.</summary>
        private Guid AddBaseSchema(string number)
        {
            // The schema is enabled, published and starts as BaseLabel. FCode is a required
            // logical key and FWeight is optional, with field types taken from LabelFieldType.
            var schemaId = Guid.NewGuid();
            ServerDb.ExecuteNonQuery("insert into T_BaseDataSchema (FRowID, FNumber, FIsEnabled, FIsPublished, FStartup) values (@id, @n, 1, 1, 'BaseLabel');" +
                "insert into T_BaseDataSchemaEntity (FRowID, FSchemaID, FNumber, FFieldType, FOrder, FIsNotNull, FIsLogicKey) values (@e1, @id, 'FCode', @text, 1, 1, 1), (@e2, @id, 'FWeight', @money, 2, 0, 0)",
                new IgnoreCaseHashtable { { "@id", schemaId }, { "@n", number }, { "@e1", Guid.NewGuid() }, { "@e2", Guid.NewGuid() },
                    { "@text", (int)LabelFieldType.String }, { "@money", (int)LabelFieldType.Money } });
            return schemaId;
        }

        /// <summary>
        /// Builds count rows with a Guid __ROWID__, a four-digit code and weight i × 0.5; for
        /// example, i = 3 gives code C0003 and weight 1.5. The table is pushed to the query-source
        /// store under funcKey.
        /// </summary>
        private void PushRecords(string funcKey, int count)
        {
            var table = new DataTable(funcKey);
            table.Columns.Add("__ROWID__", typeof(Guid));
            table.Columns.Add("FCode", typeof(string));
            table.Columns.Add("FWeight", typeof(double));
            for (int i = 0; i < count; i++) table.Rows.Add(Guid.NewGuid(), "C" + i.ToString("0000"), i * 0.5);
            Global.Instance.Container.Resolve<LabelCloud.Business.DataServices.IQuerySourceStoreCenter>("ServerObj").PushQuerySource(Domain, funcKey, table);
        }

        private void SetPrintLabelModule(DateTime expires)
        {
            // Saves the Modules document printLabelModule with the expiry given; the licence test
            // passes yesterday, the others 30 days ahead.
            Store.SaveDocument(Domain, "Modules", new IgnoreCaseHashtable { { "_id", "printLabelModule" }, { "FModuleKey", "printLabelModule" }, { "FExpDate", expires } });
        }

        [Test, Timeout(120000)]
        public void BaseLabelScreenListsTheFunctionsStoredRecords()
        {
            var schemaId = AddBaseSchema("BD0001");
            PushRecords("BD0001", 3);
            // The type string's settingKey points the screen at the schema added above; the
            // function belongs to no app instance, shown by Guid.Empty.
            var function = AddFunction("BD0001", Constants.Key_BaseLabelFunctionClass + "|settingKey=" + schemaId, Guid.Empty);

            using (var page = new FunctionPage(function))
            {
                Assert.That(page.Control, Is.InstanceOf<BaseLabelDocumentControl>());
                // Finds the one grid whose main GridView has an FCode column; Single fails if none
                // or several have one.
                var grid = All<GridControl>(page.Control).Single(g => ((DevExpress.XtraGrid.Views.Grid.GridView)g.MainView).Columns.Cast<DevExpress.XtraGrid.Columns.GridColumn>().Any(c => c.FieldName == "FCode"));
                // The grid is bound through a BindingSource to a DataTable, and codes are sorted
                // because the store's order is not asserted.
                var rows = ((DataTable)((BindingSource)grid.DataSource).DataSource).Rows.Cast<DataRow>().Select(r => r["FCode"]).OrderBy(c => c);
                Assert.That(rows, Is.EqualTo(new[] { "C0000", "C0001", "C0002" }));
            }
        }

        /// <summary>The text of a message box (Mono's MessageBoxForm keeps it in msgbox_text), else the form's type.</summary>
        private static string Shown(Form form)
        {
            // Looked up by name on the form's runtime type, so any form without that field yields
            // its type name instead.
            var text = form.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
            return text != null ? (string)text.GetValue(form) : form.GetType().Name;
        }

        /// <summary>
        /// Each case sits on one side of the thousand-record limit: 999 stored records still open
        /// the detail form, while 1000 shows 超出试用限制. The module expired a day earlier in both
        /// cases.
        /// </summary>
        [TestCase(999, "BaseLabelDetailForm"), TestCase(1000, "超出试用限制")]
        [Timeout(120000)]
        public void AfterTheLicenceExpiresAppendingIsRefusedFromTheThousandthRecord(int stored, string opens)
        {
            var schemaId = AddBaseSchema("BD0002");
            PushRecords("BD0002", stored);
            SetPrintLabelModule(DateTime.Now.AddDays(-1));
            var function = AddFunction("BD0002", Constants.Key_BaseLabelFunctionClass + "|settingKey=" + schemaId, Guid.Empty);

            using (var page = new FunctionPage(function))
            {
                page.Run("Append");
                var shown = page.Shown;

                // Below 1000 records the detail form opens; from 1000 only the refusal shows and nothing is added.
                Assert.That(shown, Has.Some.Contains(opens));
                // The outcome the case does not expect must never have shown.
                Assert.That(shown, Has.None.Contains(opens == "BaseLabelDetailForm" ? "超出试用限制" : "BaseLabelDetailForm"));
                // The count stays at the number stored in both cases, since the watcher cancels
                // the detail form without a save.
                Assert.That(Global.Instance.Container.Resolve<LabelCloud.Business.DataServices.IQuerySourceStoreCenter>("ServerObj")
                    .GetQuerySourceRecordCount(Domain, "BD0002", new IgnoreCaseHashtable()), Is.EqualTo(stored));
            }
        }

        [Test, Timeout(120000)]
        public void SerialLabelSchemeBaseInfoIsSavedToTheServerWithItsModifier()
        {
            var schemeId = Guid.NewGuid();
            // The scheme was created, modified and published a day earlier, and has one system
            // column FQty.
            ServerDb.ExecuteNonQuery("insert into T_SerialNumberLabelSchema (FRowID, FNumber, FIsEnabled, FIsPublished, FCreateTime, FLastModifyTime, FPublishTime) values (@id, 'SL0001', 1, 1, @t, @t, @t);" +
                "insert into T_SerialNumberLabelColumn (FRowID, FSchemaID, FNumber, FDataType, FOrder, FIsSystemColumn, FIsAttchColumn) values (@c, @id, 'FQty', @num, 1, 1, 0)",
                new IgnoreCaseHashtable { { "@id", schemeId }, { "@c", Guid.NewGuid() }, { "@t", DateTime.Now.AddDays(-1) }, { "@num", (int)LabelFieldType.Numeric } });
            var function = AddFunction("SerialLabelSetting", "Selvirio.UI.SerialLabelSettingControl, Selvirio.UI", Guid.Empty);

            using (var page = new FunctionPage(function))
            {
                var tree = All<TreeList>(page.Control).Single();
                // The settings tree lists exactly the one scheme seeded above.
                Assert.That(tree.Nodes.Count, Is.EqualTo(1));
                tree.FocusedNode = tree.Nodes[0];
                // Focusing the node and then pumping messages lets the base-info frame for that
                // scheme load.
                System.Windows.Forms.Application.DoEvents();
                var frame = All<SerialLabelBaseInfoFrame>(page.Control).Single();
                All<MemoEdit>(frame).Single().EditValue = "Outer cartons";
                page.Run("Save");
                // No message box or dialog may appear during the save.
                Assert.That(page.Shown, Is.Empty);
            }

            var saved = ServerDb.ExecuteDbRecord("select FMemo, FLastModifier, FLastModifyTime, FPublishTime from T_SerialNumberLabelSchema where FRowID = @id", new IgnoreCaseHashtable("@id", schemeId));
            Assert.That(saved.GetString("FMemo"), Is.EqualTo("Outer cartons"));
            Assert.That(saved.GetString("FLastModifier"), Is.EqualTo("Admin"));
            // A change after the last publishing offers publishing again.
            Assert.That(saved.GetValue<DateTime>("FLastModifyTime"), Is.GreaterThan(saved.GetValue<DateTime>("FPublishTime")));
        }

        /// <summary>
        /// A serial-label function as CreateSerialLabelWizardForm registers it, its scheme (query source FCode, FWeight; stored
        /// FBarcode, FQty, FCode) published from the settings screen (UpdateSchema) and a print template.
        /// </summary>
        private IgnoreCaseHashtable AddSerialLabelFunction(string number)
        {
            // Each call adds another print-1 instance row, so this is called at most once per
            // test.
            var instanceId = Guid.NewGuid();
            ServerDb.ExecuteNonQuery("insert into t_appinstances (FInstanceKey, FDomainNumber, FAppKey, FVersion, FRowId) values ('print-1', @d, 'PrintLabelApp', '1.0', @id)",
                new IgnoreCaseHashtable { { "@d", Domain }, { "@id", instanceId } });
            // Type string keys: controller, queryProvider=localReader, storeProvider=localWriter,
            // configFile=SL0001.xml and cacheName=SL0001_Source for number SL0001.
            var function = AddFunction(number, Constants.Key_SerialLabelFunctionClass + "|controller=SerialLabelController|queryProvider=localReader" +
                "|storeProvider=localWriter|configFile=" + number + ".xml|cacheName=" + number + "_Source", instanceId);
            function.GetValue<IgnoreCaseHashtable>("Permiss")["Append"] = true;
            var schemeId = Guid.NewGuid();
            // Modified now and published a day earlier, the state the base-info test's last
            // assertion expects after an edit. FBarcode is a required system column, FQty defaults
            // to '1', and FCode refers to the query source's FCode. The source schema
            // number_Source is added along the way.
            ServerDb.ExecuteNonQuery("insert into T_SerialNumberLabelSchema (FRowID, FNumber, FBasicDataSchemaID, FIsEnabled, FIsPublished, FLastModifyTime, FPublishTime) values (@id, @n, @source, 1, 1, @now, @before);" +
                "insert into T_SerialLabelQuerySource (FRowID, FSchemaId, FNumber, FOrder, FIsQueryFilter) values (@q1, @id, 'FCode', 1, 1), (@q2, @id, 'FWeight', 2, 0);" +
                "insert into T_SerialNumberLabelColumn (FRowID, FSchemaID, FNumber, FDataType, FOrder, FIsSystemColumn, FIsAttchColumn, FRefColumnNumber, FMustInput, FDefaultValue, " +
                "FIsStoreGrid, FStoreGridOrder, FCanSearch, FIsEditorPage, FEditorOrder) values (@c1, @id, 'FBarcode', @text, 1, 1, 0, null, 1, null, 1, 1, 1, 1, 1), " +
                "(@c2, @id, 'FQty', @num, 2, 1, 0, null, 1, '1', 1, 2, 0, 1, 2), (@c3, @id, 'FCode', @text, 3, 0, 0, 'FCode', 0, null, 1, 3, 0, 0, 0)",
                new IgnoreCaseHashtable { { "@id", schemeId }, { "@n", number }, { "@source", AddBaseSchema(number + "_Source") }, { "@now", DateTime.Now }, { "@before", DateTime.Now.AddDays(-1) },
                    { "@q1", Guid.NewGuid() }, { "@q2", Guid.NewGuid() }, { "@c1", Guid.NewGuid() }, { "@c2", Guid.NewGuid() }, { "@c3", Guid.NewGuid() },
                    { "@text", (int)LabelFieldType.String }, { "@num", (int)LabelFieldType.Numeric } });
            // This is the only settings function added per test. UpdateSchema publishes the first
            // scheme, and the watcher closes the single "Published." message it shows.
            using (var settings = new FunctionPage(AddFunction("SerialLabelSetting", "Selvirio.UI.SerialLabelSettingControl, Selvirio.UI", instanceId)))
            {
                var tree = All<TreeList>(settings.Control).Single();
                tree.FocusedNode = tree.Nodes[0];
                settings.Run("UpdateSchema");
                Assert.That(settings.Shown, Is.EqualTo(new[] { "Published." }));
            }
            // The template is owned by the function, so the preview's template tree has one entry
            // for PreviewWithTemplate to pick.
            ServerDb.ExecuteNonQuery("insert into T_ReportTemplate (FRowID, FOwnerID, FNumber, FName, FBytes) values (@id, @owner, 'T1', 'Carton', @bytes)",
                new IgnoreCaseHashtable { { "@id", Guid.NewGuid() }, { "@owner", function["FRowID"] }, { "@bytes", new byte[] { 1 } } });
            return function;
        }

        /// <summary>
        /// The serial-label screen of SL0001 opened by the signed-in user (a valid licence), its query source (three rows)
        /// searched and two rows picked; the create window it then opens is answered by <paramref name="user"/>.
        /// </summary>
        private FunctionPage OpenSerialLabels(Func<Form, bool> user)
        {
            // SignIn must come first, since the function and records below are created under its
            // session.
            SignIn();
            var function = AddSerialLabelFunction("SL0001");
            PushRecords("SL0001", 3);
            SetPrintLabelModule(DateTime.Now.AddDays(30));
            var page = new FunctionPage(function);
            var control = (LabelDocumentBase)page.Control;
            // The search fills gvSource with the three pushed rows, of which the first two are
            // then selected.
            All<SimpleButton>(control).Single(b => b.Name == "btnQuerySearch").PerformClick();
            control.gvSource.SelectRow(0);
            control.gvSource.SelectRow(1);
            // The user works in the create window once; it stays open only if the user said so (else it is cancelled).
            bool? taken = null;
            // taken caches the user's first answer so that user runs only once. If it said false,
            // the window is not taken and the watcher cancels it; if true, it stays until the
            // user's Save closes it.
            page.Answer = form => form is CreateSerialLabelForm && (taken ?? (taken = user(form))).Value;
            return page;
        }

        /// <summary>Clicks Save once the dialog watcher has returned (a message Save shows is then closed by it).</summary>
        private static void Save(Form createWindow)
        {
            // BeginInvoke posts the click so it runs after the current watcher tick returns; a
            // message Save shows is then seen and closed by a later tick rather than blocking this
            // one.
            createWindow.BeginInvoke((Action)(() => DocumentScreensHost.Field<DevExpress.XtraBars.BarButtonItem>(createWindow, "btnSave").PerformClick()));
        }

        [Test, Timeout(120000)]
        public void SerialLabelsCreatedFromQuerySourceRowsAreWhatThePreviewPrints()
        {
            using (var page = OpenSerialLabels(form => Label(form, "FCode")))
            {
                var control = (LabelDocumentBase)page.Control;
                // Codes are captured before Append, while the two source rows are still selected.
                var codes = Selected(control, "FCode");
                // The preview is loaded and given its template before Append, so it already holds
                // the template when the labels are created.
                var preview = PreviewWithTemplate(control);

                page.Run("Append");

                Assert.That(page.Shown, Is.Empty);
                var printed = Previewed(preview, "FCode", codes);
                // FQty comes from the column's default '1' and reaches the report as decimal 1.
                Assert.That(printed.Select(r => r["FQty"]), Is.All.EqualTo(1m));
                Assert.That(printed.Select(r => r["__CreateDomainNumber__"]), Is.All.EqualTo(Domain), "stamped by the server as it saved them");
            }
        }

        [Test, Timeout(120000)]
        public void LabelsLeftWithoutTheirBarcodeAreNotSaved()
        {
            // The user saves at once; the create window refuses, and is then cancelled.
            using (var page = OpenSerialLabels(form => { Save(form); return false; }))
            {
                // The window is answered false after Save is posted, so the watcher records the
                // refusal and cancels the window.
                page.Run("Append");

                Assert.That(page.Shown, Has.Some.EqualTo("Please correct the marked errors first."));
                // The store grid stays empty because no label was saved.
                Assert.That(((LabelDocumentBase)page.Control).gvStore.DataRowCount, Is.EqualTo(0));
            }
        }

        [Test, Timeout(120000)]
        public void TwoQuerySourceItemsEnteredByHandAreBothKept()
        {
            SignIn();
            var function = AddSerialLabelFunction("SL0001");
            // InputSource is granted here and no records are pushed, so the query source starts
            // empty.
            function.GetValue<IgnoreCaseHashtable>("Permiss")["InputSource"] = true;
            SetPrintLabelModule(DateTime.Now.AddDays(30));
            using (var page = new FunctionPage(function))
            {
                // In each entry window the user types the item's code, leaves the field and saves (a window still open
                // after that is cancelled).
                var codes = new Queue<string>(new[] { "H0001", "H0002" });
                var answered = new HashSet<Form>();
                // answered.Add is false for a form seen before, so an entry window still open on a
                // later tick is cancelled. BeginInvoke returns a non-null result, which makes the
                // first sighting count as taken. WriteValue pushes the typed code into the binding
                // before Save reads it, and codes are dequeued in order.
                page.Answer = form => form is BaseLabelDetailForm && answered.Add(form) && form.BeginInvoke((Action)(() =>
                {
                    var code = All<BaseEdit>(form).Single(c => c.Name == "ctlFCode");
                    code.EditValue = codes.Dequeue();
                    code.DataBindings[0].WriteValue();
                    DocumentScreensHost.Field<SimpleButton>(form, "btnSave").PerformClick();
                })) != null;

                page.Run("InputSource");
                page.Run("InputSource");

                // The first item is opened again by a double click on its row and its code changed.
                codes.Enqueue("H0003");
                // In this grid the GridControl hosts a DataGridView; the cursor is moved to the
                // middle of the first row's first cell.
                var grid = All<DataGridView>(((LabelDocumentBase)page.Control).gvSource.GridControl).Single();
                var cell = grid.GetCellDisplayRectangle(0, 0, false);
                Cursor.Position = grid.PointToScreen(new System.Drawing.Point(cell.X + cell.Width / 2, cell.Y + cell.Height / 2));
                // OnCellMouseClick is invoked through reflection with a click count of 2, which
                // makes the click a double click on the first row.
                typeof(DataGridView).GetMethod("OnCellMouseClick", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                    .Invoke(grid, new object[] { new DataGridViewCellMouseEventArgs(0, 0, cell.X, cell.Y, new MouseEventArgs(MouseButtons.Left, 2, cell.X, cell.Y, 0)) });
                System.Windows.Forms.Application.DoEvents();

                Assert.That(page.Shown, Is.Empty);
                var kept = Global.Instance.Container.Resolve<LabelCloud.Business.DataServices.IQuerySourceStoreCenter>("ServerObj")
                    .PullQuerySource(Domain, "SL0001", new IgnoreCaseHashtable());
                // The first item's code, H0001, is replaced by H0003 while H0002 is kept; rows
                // keep their Guid __ROWID__.
                Assert.That(kept.Rows.Cast<DataRow>().Select(r => r["FCode"]), Is.EquivalentTo(new[] { "H0003", "H0002" }));
                Assert.That(kept.Rows.Cast<DataRow>().Select(r => r["__ROWID__"]), Is.All.InstanceOf<Guid>());
            }
        }

        /// <summary>
        /// A Kingdee making-label function as its app instance holds it: its config (query source FBillNo, FQty; stored
        /// FBarcode, FBillNo, FQty) and the ERP query in configs/dataSource.xml, whose query service no container runs yet:
        /// the screen lists the ERP rows the server's query-source cache holds (three, as an auto-post pushed them).
        /// </summary>
        private IgnoreCaseHashtable AddMakingLabelFunction(string number)
        {
            var instanceId = Guid.NewGuid();
            ServerDb.ExecuteNonQuery("insert into t_appinstances (FInstanceKey, FDomainNumber, FAppKey, FVersion, FRowId) values ('kisp-1', @d, 'K3KisPApp', '1.0', @id)",
                new IgnoreCaseHashtable { { "@d", Domain }, { "@id", instanceId } });
            // The config is written into the kisp-1 instance's folder, next to a configs subfolder
            // holding dataSource.xml.
            var config = server.Data.InstanceFile(Domain, "kisp-1", number + ".xml");
            Directory.CreateDirectory(Path.Combine(Path.GetDirectoryName(config), "configs"));
            File.WriteAllText(config, @"<serialNumberLabel><dataSource>
  <querySource interfaceTag='bill_query'><column name='FBillNo' zh-CN='单号' dataType='System.String' isPrimaryKey='true' />
    <column name='FQty' zh-CN='数量' dataType='System.Decimal' /></querySource>
  <storeSource><column name='FBarcode' zh-CN='条码' dataType='System.String' /><column name='FBillNo' zh-CN='单号' dataType='System.String' refColumn='FBillNo' />
    <column name='FQty' zh-CN='数量' dataType='System.Decimal' sourceColumn='FQty' /></storeSource>
</dataSource><uiLayout>
  <queryGrid><column refColumn='FBillNo' isQueryFilter='true' /><column refColumn='FQty' /></queryGrid>
  <storeGrid><column refColumn='FBarcode' isQueryFilter='true' /><column refColumn='FBillNo' /><column refColumn='FQty' /></storeGrid>
  <editorPage><editor refColumn='FBarcode' isNotNull='true' /><editor refColumn='FQty' /></editorPage>
</uiLayout></serialNumberLabel>");
            // The sqlScript key bill_query matches the querySource's interfaceTag in the config
            // above.
            File.WriteAllText(Path.Combine(Path.GetDirectoryName(config), "configs", "dataSource.xml"),
                "<SqlScripts><sqlScript key='bill_query'>select FBillNo, FQty from ICStockBill</sqlScript></SqlScripts>");
            var rows = new DataTable(number);
            rows.Columns.Add("FBillNo", typeof(string));
            rows.Columns.Add("FQty", typeof(decimal));
            // The rows run i = 1 to 3, so the first is WIN001 with quantity 10 and the last WIN003
            // with quantity 30.
            for (int i = 1; i <= 3; i++) rows.Rows.Add("WIN00" + i, i * 10m);
            Global.Instance.Container.Resolve<LabelCloud.Business.DataServices.IQuerySourceStoreCenter>("ServerObj").PushQuerySource(Domain, number, rows);
            // Type string keys: configFile names the XML above, and querySvr names
            // K3KisPQuerySource.
            var function = AddFunction(number, "Selvirio.LabelCloudApp.KingdeeCommon.KdMakingLabelControl, Selvirio.LabelCloudApp.KingdeeCommon|configFile=" + number + ".xml|querySvr=K3KisPQuerySource", instanceId);
            function.GetValue<IgnoreCaseHashtable>("Permiss")["Append"] = true;
            ServerDb.ExecuteNonQuery("insert into T_ReportTemplate (FRowID, FOwnerID, FNumber, FName, FBytes) values (@id, @owner, 'T1', 'Carton', @bytes)",
                new IgnoreCaseHashtable { { "@id", Guid.NewGuid() }, { "@owner", function["FRowID"] }, { "@bytes", new byte[] { 1 } } });
            return function;
        }

        [Test, Timeout(120000)]
        public void KingdeeLabelsMadeFromTwoErpRowsAreSavedPreviewedAndTheirPrintReported()
        {
            SignIn();
            var function = AddMakingLabelFunction("KISP0001");
            SetPrintLabelModule(DateTime.Now.AddDays(30));
            using (var page = new FunctionPage(function))
            {
                var control = (LabelDocumentBase)page.Control;
                // The three pushed rows are listed even though no query service runs.
                Assert.That(control.gvSource.DataRowCount, Is.EqualTo(3));
                control.gvSource.SelectRow(0);
                control.gvSource.SelectRow(2);
                var bills = Selected(control, "FBillNo");
                bool? taken = null;
                // The build window is labelled by FBillNo once, the same caching as in
                // OpenSerialLabels.
                page.Answer = form => form is BuildSerialLabelForm && (taken ?? (taken = Label(form, "FBillNo"))).Value;
                var preview = PreviewWithTemplate(control);

                page.Run("Append");
                Assert.That(page.Shown, Is.Empty);
                Previewed(preview, "FBillNo", bills);

                // The viewer's Print button prints them; the screen reports their print back.
                All<ToolStrip>(preview.Viewer).Single().Items[0].PerformClick();
                // The saved labels are read from the store's LabelDocs documents, filtered by
                // FFuncKey; print count 1 and user Admin must come from the signed-in session.
                var saved = Store.GetTableBySchema(Domain, "LabelDocs", null, new IgnoreCaseHashtable("FFuncKey", "KISP0001"), 0).Rows.Cast<DataRow>();
                Assert.That(saved.Select(r => r["FBarcode"]), Is.EquivalentTo(bills.Select(b => "SN-" + b)));
                Assert.That(saved.Select(r => r["__lastPrintCount__"]), Is.All.EqualTo(1));
                Assert.That(saved.Select(r => r["__lastPrintUser__"]), Is.All.EqualTo("Admin"));
            }
        }

        /// <summary>In the create (making) window the user gives each new label its barcode "SN-" + its source key, then saves.</summary>
        private static bool Label(Form createWindow, string keyField)
        {
            // Iterates the grid's BindingSource rows; for example, a row with key WIN001 gets
            // barcode SN-WIN001. EndEdit commits each row before Save.
            foreach (DataRowView label in (BindingSource)All<GridControl>(createWindow).Single().DataSource)
            {
                label["FBarcode"] = "SN-" + label[keyField];
                label.EndEdit();
            }
            Save(createWindow);
            // Returns true so the watcher leaves the window open until Save closes it.
            return true;
        }

        private static List<string> Selected(LabelDocumentBase control, string field)
        {
            // Maps the selected row handles to that field's values as strings, in the order
            // GetSelectedRows returns them.
            return control.gvSource.GetSelectedRows().Select(h => ((DataRowView)control.gvSource.GetRow(h))[field].ToString()).ToList();
        }

        /// <summary>What the preview hands the report: the labels of those source keys, each with its barcode.</summary>
        private static List<DataRow> Previewed(PreviewFrame preview, string keyField, List<string> keys)
        {
            // Reads the report's first data source; its key values and barcodes must match the
            // selected keys, in any order.
            var rows = preview.Report.DataSources[0].Rows.Cast<DataRow>().ToList();
            Assert.That(rows.Select(r => r[keyField]), Is.EquivalentTo(keys));
            Assert.That(rows.Select(r => r["FBarcode"]), Is.EquivalentTo(keys.Select(k => "SN-" + k)));
            return rows;
        }

        /// <summary>The preview comes up a moment after the screen; the user picks the function's template in it.</summary>
        private static PreviewFrame PreviewWithTemplate(LabelDocumentBase control)
        {
            // Polls the private previewFrameIsLoaded flag for up to ten seconds while pumping
            // messages; the loop ends after that even if the flag never becomes true.
            for (var until = DateTime.Now.AddSeconds(10); !DocumentScreensHost.Field<bool>(control, "previewFrameIsLoaded") && DateTime.Now < until; )
                System.Windows.Forms.Application.DoEvents();
            var preview = DocumentScreensHost.Field<PreviewFrame>(control, "previewFrame");
            var templates = DocumentScreensHost.Field<TreeView>(preview.TemplateFrame, "tvTemplates");
            // Selects the first template under the tree's first node, then calls OnSelectTemplate
            // through reflection with a null sender, as its selection event would.
            templates.SelectedNode = templates.Nodes[0].Nodes[0];
            DocumentScreensHost.Call(preview, "OnSelectTemplate", null, EventArgs.Empty);
            return preview;
        }

        [Test, Timeout(120000)]
        public void BaseDataSchemaScreenListsTheSchemasOfItsStartup()
        {
            AddBaseSchema("BD0001");
            // This schema starts as SerialLabel, while BD0001 starts as BaseLabel.
            ServerDb.ExecuteNonQuery("insert into T_BaseDataSchema (FRowID, FNumber, FStartup) values (@id, 'SL0001_Source', 'SerialLabel')", new IgnoreCaseHashtable("@id", Guid.NewGuid()));
            var function = AddFunction("SerialLabelSource", "Selvirio.UI.BaseDataSchemaControl, Selvirio.UI|Startup=SerialLabel", Guid.Empty);

            using (var page = new FunctionPage(function))
            {
                var control = (DocumentControlBase)page.Control;
                // Only the SerialLabel schema is listed, because the screen's Startup argument is
                // SerialLabel.
                Assert.That(control.MasterSource.List.Cast<DataRowView>().Select(r => r["FNumber"]), Is.EqualTo(new[] { "SL0001_Source" }));
            }
        }

        [Test, Timeout(120000)]
        public void ShareLabelSourceEditSettingsAreSavedToTheServerAndReadBack()
        {
            // The Kingdee K3 KIS Plus app (its cooperation expend offers source editing) and one share function of it.
            var instanceId = Guid.NewGuid();
            ServerDb.ExecuteNonQuery("insert into t_appinstances (FInstanceKey, FDomainNumber, FAppKey, FVersion, FRowId) values ('kisp-1', @d, 'K3KisPApp', '1.0', @id)",
                new IgnoreCaseHashtable { { "@d", Domain }, { "@id", instanceId } });
            var appInfo = server.Data.InstanceFile(Domain, "kisp-1", "appInfo.xml");
            Directory.CreateDirectory(Path.GetDirectoryName(appInfo));
            File.WriteAllText(appInfo, "<appInfo><extends><addExtend key='cooperationApp' " +
                "typeFullname='Selvirio.LabelCloudApp.K3KisPApp.CooperationAppExpend, Selvirio.LabelCloudApp.K3KisPApp' /></extends></appInfo>");
            AddFunction("KISP0001_Share", "Selvirio.UI.ShareLabelDocumentControl, Selvirio.UI|controller=SerialLabelController|funcNum=KISP0001", instanceId);
            var settings = AddFunction("ShareSetting", "Selvirio.UI.ShareLabelSettingControl, Selvirio.UI|app=K3KisPApp", instanceId);

            using (var page = new FunctionPage(settings))
            {
                var tree = All<TreeList>(page.Control).Single();
                // Focuses the child node captioned 数据源编辑 under the first root, then pumps messages
                // so its frame loads.
                tree.FocusedNode = tree.Nodes[0].Nodes.Cast<DevExpress.XtraTreeList.Nodes.TreeListNode>().Single(n => "数据源编辑".Equals(n["FCaption"]));
                System.Windows.Forms.Application.DoEvents();
                var frame = All<ShareLabelSourceEditFrame>(page.Control).Single();
                // Turns source editing on and adds one field with the first btnAddColumn button
                // before saving.
                All<CheckEdit>(frame).Single().Checked = true;
                All<SimpleButton>(frame).First(b => b.Name == "btnAddColumn").PerformClick();
                page.Run("Save");
            }

            // The server holds the switch and the field; the function's row its extended config.
            Assert.That(ServerDb.ExecuteScalar("select FExtConfig from t_functional where FNumber = 'KISP0001_Share'"), Does.Contain("enableSourceEdit=\"True\""));
            var fields = Global.Instance.Container.Resolve<LabelCloud.Business.LabelServices.IQuerySourceEditService>("ServerObj").GetExpendFields(Domain, "KISP0001_Share");
            // The one field added comes back from the service with the name 备注1.
            Assert.That(fields.Select(f => f.GetString("FieldName")), Is.EqualTo(new[] { "备注1" }));

            using (var page = new FunctionPage(settings))
            {
                var tree = All<TreeList>(page.Control).Single();
                tree.FocusedNode = tree.Nodes[0].Nodes.Cast<DevExpress.XtraTreeList.Nodes.TreeListNode>().Single(n => "数据源编辑".Equals(n["FCaption"]));
                System.Windows.Forms.Application.DoEvents();
                var frame = All<ShareLabelSourceEditFrame>(page.Control).Single();
                Assert.That(All<CheckEdit>(frame).Single().Checked, Is.True);
                // HasChanged stays false, so reading the saved settings back does not mark the
                // frame as changed.
                Assert.That(frame.HasChanged, Is.False);
            }
        }

        [Test, Timeout(120000)]
        public void AnAntiFakeFunctionAppendedThroughTheWizardIsListedThenRemoved()
        {
            // The K3 KIS Plus app (its anti-fake expend) with one making-label function in its serial-label group.
            var instanceId = Guid.NewGuid();
            // The node k3pSerialLabelGroup is the serial-label group the making-label function is
            // moved into below.
            ServerDb.ExecuteNonQuery("insert into t_appinstances (FInstanceKey, FDomainNumber, FAppKey, FVersion, FRowId) values ('kisp-1', @d, 'K3KisPApp', '1.0', @id);" +
                "insert into t_functionalnode (FRowID, FNumber, FInstanceId) values (@node, 'k3pSerialLabelGroup', @id)",
                new IgnoreCaseHashtable { { "@d", Domain }, { "@id", instanceId }, { "@node", Guid.NewGuid() } });
            var appInfo = server.Data.InstanceFile(Domain, "kisp-1", "appInfo.xml");
            Directory.CreateDirectory(Path.GetDirectoryName(appInfo));
            File.WriteAllText(appInfo, "<appInfo><extends><addExtend key='antifakeApp' " +
                "typeFullname='Selvirio.LabelCloudApp.K3KisPApp.AntifakeAppExpend, Selvirio.LabelCloudApp.K3KisPApp' /></extends></appInfo>");
            AddFunction("KISP0001", "Selvirio.LabelCloudApp.K3KisPApp.K3pMakingLabelControl, Selvirio.LabelCloudApp.K3KisPApp|configFile=KISP0001.xml", instanceId);
            // The subquery assumes t_functionalnode holds one row, which is the case here.
            ServerDb.ExecuteNonQuery("update t_functional set FNodeID = (select FRowID from t_functionalnode) where FNumber = 'KISP0001'");
            var manager = AddFunction("AntiFakeLabelManager", "Selvirio.UI.AntiFakeLabelManagerControl, Selvirio.UI", instanceId);
            // Reload is called after appInfo.xml and the rows above exist, so the antifakeApp
            // extend declared there can be read.
            AppExpendLoader.Instance.Reload();

            using (var page = new FunctionPage(manager))
            {
                // The user picks the source function in the wizard and confirms; the removal's question is answered Yes.
                var picked = false;
                page.Answer = form =>
                {
                    if (form is AntiFakeLabelCreateWizardForm)
                    {
                        // On the first sighting it posts focusing the first source row and
                        // clicking the button captioned 确定. picked then stays true, so later ticks
                        // keep the wizard without posting the clicks again.
                        if (!picked) form.BeginInvoke((Action)(() =>
                        {
                            DocumentScreensHost.Field<DevExpress.XtraGrid.Views.Grid.GridView>(form, "gvSources").FocusedRowHandle = 0;
                            All<SimpleButton>(form).First(b => b.Text == "确定").PerformClick();
                        }));
                        return picked = true;
                    }
                    // Only a message starting with 是否删除 is answered, with Yes, and it is kept out
                    // of Shown; every other form goes to the watcher.
                    if (!Shown(form).StartsWith("是否删除")) return false;
                    form.DialogResult = DialogResult.Yes;
                    return true;
                };
                var list = DocumentScreensHost.Field<DevExpress.XtraGrid.Views.Grid.GridView>(page.Control, "gridView1");
                // Reads FNumber from the list grid's DataTable afresh on each call, so it shows
                // the list after each action.
                Func<IEnumerable<object>> listed = () => ((DataTable)list.GridControl.DataSource).Rows.Cast<DataRow>().Select(r => r["FNumber"]);

                page.Run("Append");
                Assert.That(listed(), Is.EqualTo(new[] { "KISP0001_AntiFake" }));
                // The appended function is named after its source function with _AntiFake, and its
                // type string starts with the antifake control's type.
                Assert.That(ServerDb.ExecuteScalar("select FFullTypeName from t_functional where FNumber = 'KISP0001_AntiFake'"),
                    Does.StartWith("Selvirio.LabelCloudApp.K3KisPApp.K3pAntifakeLabelControl, Selvirio.LabelCloudApp.K3KisPApp|"));

                list.FocusedRowHandle = 0;
                page.Run("Remove");
                Assert.That(listed(), Is.Empty);
                // The answered question is not recorded, so the only message shown is 删除成功.
                Assert.That(page.Shown, Is.EqualTo(new[] { "删除成功" }));
            }
        }
    }
}

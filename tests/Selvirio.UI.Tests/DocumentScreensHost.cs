/*
 * Builds a throwaway desktop-client environment for UI tests. It makes a fresh SQLite database in
 * a temp folder, loads the business schema, seeds one ERP and its account, and registers
 * in-process services in a static Unity container that Furious' Global points at. The constructor
 * wires the container, database, settings and passport, starts a timer that answers modal message
 * boxes, and shows the MDI shell. Tests then seed rows through Insert, Functional, MetadataTable
 * and PackageView, open screens with Open or OpenThroughAdapter, drive them with Run and Call, and
 * read private controls by reflection with Field. Dispose stops any ERP server and the timer,
 * closes the shell and deletes the folder.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraTabbedMdi;
using Furious;
using Furious.Authentication;
using Furious.Common;
using Furious.Data;
using Furious.Proxys;
using Selvirio.Business;
using Unity;

namespace Selvirio.UI.Tests
{
    /// <summary>
    /// What the document screens need around them, as the desktop client gives it: Furious' Global with a
    /// container, a logged-in passport (ERP account 001), and a proxy factory whose services are the app
    /// server's own (BarcodeService, SmartDbAccess) over one SQLite database: 023's Schema/Selvirio.sqlite.sql,
    /// with the account's ERP tables beside it. The shell is the desktop's XtraMainForm.
    /// </summary>
    internal sealed class DocumentScreensHost : IDisposable
    {
        /// <summary>
        /// The same number is used three times: as the ERP instance row's FNumber, as the
        /// passport's ErpAccountNumber and in the ERP service's account string. All three must
        /// agree.
        /// </summary>
        public const string Account = "001";
        /// <summary>
        /// Static, so every host in the process shares one container. Registering a type again
        /// replaces the earlier instance, which is why each constructor registers everything anew.
        /// </summary>
        private static readonly IUnityContainer Container = new UnityContainer();
        /// <summary>
        /// Each host gets its own folder under the temp path, named by a GUID in "N" format (no
        /// dashes), so database and settings files are never shared between tests. Dispose deletes
        /// it.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "ui-documents-" + Guid.NewGuid().ToString("N"));
        public readonly ISingleDbAccess Db;
        public readonly Shell Host;
        /// <summary>
        /// Id of the single T_Erp row. Functional and MetadataTable rows use it as FOwnerID, so
        /// everything they seed belongs to this ERP.
        /// </summary>
        public readonly Guid Erp = Guid.NewGuid();
        /// <summary>
        /// Text of each message box the timer closed, in the order they appeared. Tests assert it
        /// is empty, or that it holds an expected message.
        /// </summary>
        public readonly List<string> Messages = new List<string>();
        /// <summary>
        /// Stays null unless StartErpService runs, which is why Dispose checks it.
        /// </summary>
        private Selvirio.Tests.ServerHost erpService;
        public readonly Selvirio.Business.SystemParameter.ISystemParameterManager Settings;
        /// <summary>
        /// A WinForms timer ticking every 50 ms on the UI thread. Its ticks still arrive while a
        /// modal message box runs its own message loop.
        /// </summary>
        private readonly Timer messageCloser = new Timer { Interval = 50 };

        /// <summary>
        /// Runs once per process, before the first host is built. IHelper is registered only here,
        /// so all hosts share one Helper instance.
        /// </summary>
        static DocumentScreensHost()
        {
            Container.RegisterInstance<IHelper>(new Helper());
        }

        public DocumentScreensHost()
        {
            // Each host takes the client's container again: other fixtures' clients set their own.
            Global.Instance.ContainerAdapter = new UnityContainerAdapter(Container);
            // Both the adapter and the raw container are set, so Furious code that reads either
            // one resolves from this host's registrations.
            Global.Instance.UnityContainer = Container;
            Directory.CreateDirectory(folder);
            // BinaryGUID=False makes the SQLite provider store Guids as text, which matches how
            // Insert passes Guid values as strings.
            Db = new Furious.Data.SingleDbAccess(string.Format("Data Source={0};BinaryGUID=False;", Path.Combine(folder, "Selvirio.db3")),
                new DbAccess(new SqliteDbFactory()));
            // The whole schema script runs as one batch before any service is registered or any
            // row is inserted. The script must sit in a Schema folder beside the test binaries.
            Db.ExecuteNonQuery(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Schema", "Selvirio.sqlite.sql")));
            // SmartDbAccess wraps this Db, and the print service is given Db directly.
            // BarcodeService is given the container itself rather than single services.
            Container.RegisterInstance<ISingleDbAccess>(Db);
            Container.RegisterInstance<ISmartDbAccess>(new SmartDbAccess(Db));
            Container.RegisterInstance<IBarcodeService>(new BarcodeService(Container));
            Container.RegisterInstance<Selvirio.Business.PrintService.IRemotePrintService>(new Selvirio.Business.PrintService.RemotePrintService(Db));
            // With LocalServices, every proxy the client asks for is resolved from this same
            // container, so no network is involved.
            Container.RegisterInstance<IProxyFactory>(new LocalServices());
            // The functions' settings, as 033 offers them (SystemParameters.config beside the server).
            Settings = new Selvirio.Business.SystemParameter.SystemParameterManager(Path.Combine(folder, "SystemParameters.config"));
            Container.RegisterInstance<Selvirio.Business.SystemParameter.ISystemParameterManager>(Settings);
            // The passport stored under "Passport" in Global acts as the logged-in user: admin on
            // the Account number.
            Global.Instance["Passport"] = new Passport(new Session(), new SelvirioAuthInfo { UserId = "admin", ErpAccountNumber = Account });

            // The ERP row and its one instance, numbered Account. Every later metadata and
            // functional row points back at Erp.
            Insert("T_Erp", new IgnoreCaseHashtable { { "FRowID", Erp }, { "FName", "ERP" } });
            Insert("T_ErpInstance", new IgnoreCaseHashtable { { "FRowID", Guid.NewGuid() }, { "FErpID", Erp }, { "FNumber", Account }, { "FName", "Account 001" } });

            // Every message box the screens raise is recorded and answered Yes (OK), as a user would answer it.
            messageCloser.Tick += (sender, e) =>
            {
                // Only the first modal message box found is answered on each tick, because of the
                // return below. Several stacked boxes are closed one per tick, 50 ms apart.
                foreach (Form form in System.Windows.Forms.Application.OpenForms)
                {
                    if (form.Modal && form.GetType().Name.Contains("MessageBox"))
                    {
                        // The box's text is read from a private field named msgbox_text. When the
                        // form type has no such field, its caption is recorded instead.
                        System.Reflection.FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
                        Messages.Add(text == null ? form.Text : (string)text.GetValue(form));
                        // Setting DialogResult on a modal form ends its modal loop, so the code
                        // that raised the box goes on with that result.
                        form.DialogResult = DialogResult.Yes;
                        return;
                    }
                }
            };
            // The timer starts before the shell is shown, so boxes raised while the shell or a
            // screen loads are also answered.
            messageCloser.Start();
            Host = new Shell();
            Host.Show();
            // Lets the shell's pending load and layout messages run before a test touches it.
            System.Windows.Forms.Application.DoEvents();
        }

        /// <summary>A T_Functional row of the ERP, with the load adapter's form type name.</summary>
        public FunctionalInfo Functional(string key, string fullTypeName)
        {
            // A new id for each call, so the same key can be seeded twice as two separate
            // functions.
            Guid id = Guid.NewGuid();
            Insert("T_Functional", new IgnoreCaseHashtable { { "FRowID", id }, { "FOwnerID", Erp }, { "FKey", key }, { "FChsName", key },
                { "FChtName", key }, { "FEnName", key }, { "FFullTypeName", fullTypeName } });
            var info = new FunctionalInfo { Id = id, Key = key };
            // The inserted row is read back, so Properties carry the full T_Functional record as
            // stored. Screens receive this same record as CurrentRecord.
            info.Properties.CopyFrom(Db.ExecuteDbRecord("Select * From T_Functional Where FRowID = @FRowID", new IgnoreCaseHashtable { { "@FRowID", id } }));
            // All four permissions are granted, so no action is refused for lack of rights.
            foreach (string permission in new[] { "CanOpen", "CanAdd", "CanEdit", "CanDelete" })
                info.Permissions[permission] = true;
            return info;
        }

        /// <summary>A metadata source table of the ERP with the given columns; returns (table id, column ids).</summary>
        /// <summary>A package view function (form: the view's type) over one box holding two barcodes.</summary>
        public FunctionalInfo PackageView(Type form)
        {
            // The test creates these tables itself. Calling PackageView twice on one host fails,
            // because Create Table is run again without a check. Item 1 and unit 1 are the ids the
            // barcodes below point at.
            Db.ExecuteNonQuery(@"Create Table t_Item (FNumber nvarchar(50), FName nvarchar(100));
                Create Table T_MELNOMEX_PACKAGE (FRowID GUID Not Null Primary Key, FBarcode nvarchar(80));
                Create Table T_MELNOMEX_PACKAGEENTRY (FRowID GUID Not Null Primary Key, FParentID GUID, FIsPackage BIT, FBarcodeID GUID);
                Create Table T_MELNOMEX_BARCODE (FRowID GUID Not Null Primary Key, FBarcode nvarchar(80), FItemID INT, FBatchNo nvarchar(50), FUnitID INT, FAuxQty FLOAT);
                Create Table t_ICItem (FItemID INT, FName nvarchar(100), FNumber nvarchar(50), FModel nvarchar(100));
                Create Table t_MeasureUnit (FMeasureUnitID INT, FName nvarchar(50), FNumber nvarchar(50));
                Insert Into t_ICItem Values (1, 'Bolt', '1.01', 'M6'); Insert Into t_MeasureUnit Values (1, 'pcs', 'PCS');");
            // One package, BOX-1, with two entries, B-1 and B-2. Each is a plain barcode
            // (FIsPackage false) of item 1 in unit 1 with quantity 1.
            Guid package = Guid.NewGuid();
            Insert("T_MELNOMEX_PACKAGE", new IgnoreCaseHashtable { { "FRowID", package }, { "FBarcode", "BOX-1" } });
            foreach (string barcode in new[] { "B-1", "B-2" })
            {
                Guid id = Guid.NewGuid();
                Insert("T_MELNOMEX_BARCODE", new IgnoreCaseHashtable { { "FRowID", id }, { "FBarcode", barcode }, { "FItemID", 1 }, { "FUnitID", 1 }, { "FAuxQty", 1 } });
                Insert("T_MELNOMEX_PACKAGEENTRY", new IgnoreCaseHashtable { { "FRowID", Guid.NewGuid() }, { "FParentID", package }, { "FIsPackage", false }, { "FBarcodeID", id } });
            }
            // The functional's FFullTypeName is the form's assembly-qualified name, so the load
            // adapter that opens it gets this view type.
            FunctionalInfo functional = Functional("Func_Package", form.AssemblyQualifiedName);
            // t_Item serves as the query source and the package table as the store source. Value
            // holds the column ids in the order the names were passed, so packages.Value[0] is
            // FRowID.
            KeyValuePair<Guid, Guid[]> items = MetadataTable("t_Item", "FNumber", "FName");
            KeyValuePair<Guid, Guid[]> packages = MetadataTable("T_MELNOMEX_PACKAGE", "FRowID", "FBarcode");
            Guid source = Guid.NewGuid();
            Insert("T_BarcodeSource", new IgnoreCaseHashtable { { "FRowID", source }, { "FFunctionalID", functional.Id },
                { "FQuerySourceID", items.Key }, { "FStoreSourceID", packages.Key }, { "FReportType", 0 }, { "FCanAppendBarcodes", false } });
            // The single query column is FNumber, both searched and shown.
            Insert("T_BarcodeSource_QueryColumn", new IgnoreCaseHashtable { { "FRowID", Guid.NewGuid() }, { "FBarcodeSourceID", source },
                { "FLinkColumnID", items.Value[0] }, { "FChsName", "FNumber" }, { "FAlias", "FNumber" }, { "FIsQueryColumn", true },
                { "FQueryOrder", 0 }, { "FIsDisplayColumn", true }, { "FDisplayOrder", 0 } });
            // Two store columns. i = 0 is FRowID, hidden and not searched. i = 1 is FBarcode,
            // searched and shown. Both are read-only and are not report, property or store
            // columns.
            for (int i = 0; i < 2; i++)
                Insert("T_BarcodeSource_StoreColumn", new IgnoreCaseHashtable { { "FRowID", Guid.NewGuid() }, { "FBarcodeSourceID", source },
                    { "FPropertyGroupID", Guid.Empty }, { "FLinkColumnID", packages.Value[i] }, { "FChsName", i == 0 ? "FRowID" : "FBarcode" },
                    { "FAlias", i == 0 ? "FRowID" : "FBarcode" }, { "FIsReadonly", true }, { "FIsQueryColumn", i == 1 }, { "FQueryOrder", i },
                    { "FIsDisplayColumn", i == 1 }, { "FDisplayOrder", i }, { "FIsReportColumn", false }, { "FReportOrder", i },
                    { "FIsPropertyColumn", false }, { "FPropertyOrder", i }, { "FIsStoreColumn", false }, { "FStoreOrder", i } });
            return functional;
        }

        /// <summary>
        /// Inserts a source table of type 1 owned by Erp, then one column row per name, with FOrder
        /// equal to its index. Returns the table id and the column ids in the given order. With no
        /// names it returns an empty array. Using the same table name twice gives two separate
        /// table rows.
        /// </summary>
        public KeyValuePair<Guid, Guid[]> MetadataTable(string tableName, params string[] columns)
        {
            Guid table = Guid.NewGuid();
            Insert("T_Metadata_SourceTable", new IgnoreCaseHashtable { { "FRowID", table }, { "FTableType", 1 }, { "FOwnerID", Erp },
                { "FTableName", tableName }, { "FChsName", tableName }, { "FChtName", tableName }, { "FEnName", tableName }, { "FOrder", 1 } });
            var ids = new Guid[columns.Length];
            for (int i = 0; i < columns.Length; i++)
            {
                ids[i] = Guid.NewGuid();
                Insert("T_Metadata_SourceColumn", new IgnoreCaseHashtable { { "FRowID", ids[i] }, { "FOwnerID", Erp }, { "FTableID", table },
                    { "FColumnName", columns[i] }, { "FChsName", columns[i] }, { "FChtName", columns[i] }, { "FEnName", columns[i] }, { "FOrder", i } });
            }
            return new KeyValuePair<Guid, Guid[]>(table, ids);
        }

        public void Insert(string table, IgnoreCaseHashtable row)
        {
            // Forwards to the static Insert with this host's database.
            Insert(Db, table, row);
        }

        /// <summary>A row into a table of db, its values as parameters (Guids as text, as the schema keeps them).</summary>
        public static void Insert(ISingleDbAccess db, string table, IgnoreCaseHashtable row)
        {
            // Each key becomes a parameter named "@" plus the key. Guids become their string form,
            // and null becomes DBNull.
            var args = new IgnoreCaseHashtable();
            foreach (var pair in row)
                args["@" + pair.Key] = pair.Value is Guid ? pair.Value.ToString() : pair.Value ?? DBNull.Value;
            // For example, {FRowID: g, FName: "ERP"} into T_Erp gives "Insert Into T_Erp
            // (FRowID,FName) Values (@FRowID,@FName)". Table and column names go into the SQL text
            // as they are; only the values are parameters. Keys are enumerated twice in the same
            // order, since the row is not changed in between.
            db.ExecuteNonQuery(string.Format("Insert Into {0} ({1}) Values (@{2})", table, string.Join(",", row.Keys),
                string.Join(",@", row.Keys)), args);
        }

        public DataTable Rows(string sql)
        {
            // Runs any SQL on the business database and returns the whole result as a DataTable.
            return Db.ExecuteTable(sql);
        }

        public static T Field<T>(object owner, string name)
        {
            // Walks the runtime type and then each base type in turn. GetField with NonPublic does
            // not return private fields declared on a base class, so the walk is needed to find
            // them.
            for (Type type = owner.GetType(); type != null; type = type.BaseType)
            {
                System.Reflection.FieldInfo field = type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                // The first match wins, so a field on a derived type hides a base field of the
                // same name. A value of another type throws InvalidCastException at the cast.
                if (field != null) return (T)field.GetValue(owner);
            }
            // Reached only when no type in the chain declares the field. The exception names the
            // runtime type.
            throw new MissingFieldException(owner.GetType().Name, name);
        }

        public static void Call(object owner, string method, params object[] args)
        {
            // Unlike Field, this looks only on the runtime type, so a private method declared on a
            // base class is not found and the Invoke line throws. Overloads with the same name
            // make GetMethod throw AmbiguousMatchException.
            owner.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(owner, args);
            // Pumps pending messages, so focus changes, grid refreshes and message boxes raised by
            // the call happen before the caller asserts.
            System.Windows.Forms.Application.DoEvents();
        }

        /// <summary>Opens a screen as the dev shell does: Initialization with its functional, shown in the MDI host.</summary>
        public T Open<T>(T screen, FunctionalInfo functional) where T : MdiChildForm
        {
            // Initialization runs before Show, so the screen has its functional and host when its
            // load code runs.
            screen.Initialization(functional, Host);
            screen.Show();
            System.Windows.Forms.Application.DoEvents();
            return screen;
        }

        /// <summary>Runs an action of the screen as the shell's bar button does.</summary>
        /// <summary>Opens a function's screen as the shell's menu does: its load adapter makes it, the shell shows it.</summary>
        public IFunctional OpenThroughAdapter(ILoadAdapter adapter, FunctionalInfo functional)
        {
            // The adapter builds the screen. The shell then registers it and activates it by the
            // functional's Id, which is the key Active looks screens up by.
            IFunctional screen = adapter.LoadFunctional(functional);
            Host.Register(screen);
            Host.Active(functional.Id);
            System.Windows.Forms.Application.DoEvents();
            return screen;
        }

        public static void Run(IFunctional screen, string key)
        {
            // Starts with a bare ActionInfo holding only the key. It is replaced by the configured
            // action when one of the screen's action groups contains that key; if several do, the
            // last group wins.
            ActionInfo action = new ActionInfo { Key = key };
            foreach (ActionInfoGroup group in screen.CurrentFunctionalInfo.ActionGroups)
                if (group.ContainsKey(key)) action = group[key];
            // Calls the registered handler directly, with the screen as sender, the way a bar
            // button click would.
            screen.ActionHandlers[key](screen, new ActionEventArgs(action));
            System.Windows.Forms.Application.DoEvents();
        }

        /// <summary>
        /// The ERP adapter server (032, by its own ApplicationRun) on this host's folder (the business database and the
        /// account's database Account001.db3, 023's ErpAccount schema): the client's IErpAdapter is a proxy to it.
        /// Returns the account's database.
        /// </summary>
        public ISingleDbAccess StartErpService()
        {
            // The account database sits in the host folder under the same file name the server's
            // account string names.
            var account = new Furious.Data.SingleDbAccess(string.Format("Data Source={0};BinaryGUID=False;", Path.Combine(folder, "Account001.db3")),
                new DbAccess(new SqliteDbFactory()));
            account.ExecuteNonQuery(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Schema", "ErpAccount.sqlite.sql")));
            // The account string is "number|name|connection string". Its |DataDirectory|
            // connection resolves against the folder the server is given.
            erpService = Selvirio.Tests.ServerHost.ErpService(folder, new[] { Account + "|Account 001|Data Source=|DataDirectory|Account001.db3;BinaryGUID=False;" }, Account + "|admin|secret");
            var config = new System.Xml.XmlDocument();
            config.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ErpLink.config"));
            // Reads the value attribute of the serverPort param in ErpLink.config beside the
            // binaries. A missing node or a non-numeric value throws here, before any proxy is
            // made.
            int port = int.Parse(((System.Xml.XmlElement)config.SelectSingleNode("//param[@name='serverPort']/value")).GetAttribute("value"));
            // Serialization types are built before the formatters and socket proxy are registered
            // and used.
            Selvirio.AsGoodAsItGets.SerializationTypeBuilder.Instance.CreateSerializationTypes();
            var adapter = Global.Instance.ContainerAdapter;
            // The formatters are registered under the names BasicFormatter and GZipFormatter in
            // the shared container, beside the proxy's other dependencies.
            Container.RegisterInstance<Furious.IFormatter>("BasicFormatter", new Furious.BasicFormatter());
            Container.RegisterInstance<Furious.IFormatter>("GZipFormatter", new Furious.GZipFormatter());
            // Connects to the local server on the configured port. The registered IErpAdapter is a
            // proxy over this socket, replacing any earlier registration.
            var socket = new Furious.Communication.SocketProxy(new Furious.StreamUtility(adapter), "127.0.0.1", port);
            Container.RegisterInstance<IErpAdapter>(new ProxyFactory(socket, adapter).ResolveProxy<IErpAdapter>());
            return account;
        }

        public void Dispose()
        {
            // The server is stopped first, while the shell and timer still exist.
            if (erpService != null)
                erpService.Dispose();
            messageCloser.Stop();
            Host.Close();
            Host.Dispose();
            // Forcing collection and finalizers gives database connections that were never
            // disposed a chance to release their files before the folder is deleted.
            GC.Collect();
            GC.WaitForPendingFinalizers();
            // An IOException is swallowed, so a file still locked leaves the folder behind instead
            // of failing teardown.
            try { Directory.Delete(folder, true); } catch (IOException) { }
        }

        /// <summary>The desktop shell: an MDI main form with its bar manager and tabbed MDI manager.</summary>
        internal sealed class Shell : XtraMainForm
        {
            private readonly BarManager barManager = new BarManager();
            private readonly XtraTabbedMdiManager mdiManager = new XtraTabbedMdiManager();

            public Shell()
            {
                // The shell must be an MDI container before the tabbed manager is given it as
                // MdiParent.
                IsMdiContainer = true;
                barManager.Form = this;
                mdiManager.MdiParent = this;
            }

            /// <summary>
            /// XtraMainForm reads its bar and MDI managers through these overrides, so the shell
            /// supplies its own instances.
            /// </summary>
            protected override BarManager CurrentBarManager { get { return barManager; } }

            protected override XtraTabbedMdiManager CurrentMdiManager { get { return mdiManager; } }
        }

        /// <summary>The client's proxy factory, with the app server's services in process instead of behind 033.</summary>
        private sealed class LocalServices : IProxyFactory
        {
            /// <summary>
            /// The service key is ignored, so every request resolves the default registration of
            /// the type from the shared container.
            /// </summary>
            public object ResolveProxy(Type t, string serviceKey) { return Container.Resolve(t); }
            public object ResolveProxy(Type t) { return ResolveProxy(t, null); }
            public T ResolveProxy<T>(string serviceKey) { return (T)ResolveProxy(typeof(T), serviceKey); }
            public T ResolveProxy<T>() { return (T)ResolveProxy(typeof(T), null); }
        }
    }
}

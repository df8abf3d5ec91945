/*
 * Runs the handheld client screens end to end in one process, against the application server and
 * the ERP adapter host on temporary SQLite files. Start builds the business database with a
 * stock-transfer terminal setting, and an account database seeded with one item, its barcode, two
 * stocks with a place each, a count sheet and a box. It then starts both servers, signs in over a
 * socket proxy and registers a manual barcode device. Open creates a screen by type name and runs
 * test steps from a WinForms timer while Active holds the screen open, and a second timer
 * dismisses every other window, keeping its text in messages. Tests assert on controls during
 * steps, and afterwards on messages and on rows in the account database. Stop must put back the
 * shared container list and Global's containers that Start swapped out before the temporary folder
 * is deleted.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows.Forms;
using Furious;
using Furious.Authentication;
using Furious.Common;
using Furious.Communication;
using Furious.Data;
using Furious.Proxys;
using SingleDbAccess = Furious.Data.SingleDbAccess;
using NUnit.Framework;
using Selvirio.Business;
using Selvirio.Business.Terminals;
using Selvirio.Device;
using Selvirio.Tests;
using Selvirio.UI;
using Unity;
using ApplicationRun = Selvirio.AppServer.ApplicationRun;
using SqlParser = Selvirio.Data.SqlParser;

namespace Selvirio.UI.Tests
{
    /// <summary>
    /// The handheld screens (packing, stock transfer, physical count) as the client opens them (the function's type
    /// created and initialised, then shown with Active), scanned through the client's BarcodePortal from its registered
    /// ManualBarcodeDevice, against the application server (033) running in this process on SQLite, as
    /// tests/Selvirio.AppServer.Tests runs it, and the ERP adapter server (032) its ErpLink.config reaches, started by its
    /// own ApplicationRun (ServerHost): 032's ErpAdapterPlugin answers the screens' ERP calls on the account's database
    /// (023 Schema/ErpAccount.sqlite.sql, a SQLite file beside the business database).
    /// </summary>
    [TestFixture, NonParallelizable]
    public class HandheldScreensTests
    {
        /// <summary>
        /// Used both as the T_ErpInstance number and as the prefix of the account and credential
        /// strings handed to the ERP service, so sign-in can match the business instance to the
        /// account.
        /// </summary>
        private const string Account = "A01";
        /// <summary>
        /// Static, so it is drawn once per process; each setup inserts it into a fresh database. It
        /// is the row id of barcode B0001, checked against the package entry's FBarcodeId.
        /// </summary>
        private static readonly Guid ItemBarcodeId = Guid.NewGuid();
        /// <summary>
        /// Row id of box BZ0001, checked against the package entry's FParentId.
        /// </summary>
        private static readonly Guid PackageId = Guid.NewGuid();
        /// <summary>
        /// Written as the setting's FFunctionalID and given by Open as the screen's Id when the key
        /// is TransferKey, so the transfer screen finds the setting seeded for it.
        /// </summary>
        private static readonly Guid TransferFunction = Guid.NewGuid();

        /// <summary>
        /// Per-test temporary folder holding both SQLite files, set as DataDirectory and deleted in
        /// Stop.
        /// </summary>
        private string folder;
        private ServerHost erpService;
        private ApplicationRun run;
        private SocketProxy proxy;
        /// <summary>
        /// The account database, kept after setup so tests can change seed rows and read what the
        /// screens posted.
        /// </summary>
        private ISingleDbAccess erpDb;
        private ManualBarcodeDevice device;
        private BarcodePortal portal;
        /// <summary>
        /// Filled by Open's closer timer with the text of every window it dismisses, and cleared at
        /// the end of Start.
        /// </summary>
        private readonly List<string> messages = new List<string>();
        /// <summary>
        /// The adapter list's entries and Global's adapter and container as they stood before
        /// Start, put back by Stop so other fixtures see them again.
        /// </summary>
        private readonly List<object> otherContainers = new List<object>();
        private IContainerAdapter otherAdapter;
        private object otherUnityContainer;
        /// <summary>
        /// The private static list on UnityContainerAdapter, reached by reflection. Being static,
        /// clearing or refilling it changes what every adapter resolves. If the field is missing,
        /// GetField returns null and the type initializer fails.
        /// </summary>
        private static readonly System.Collections.IList AdapterContainers =
            (System.Collections.IList)typeof(UnityContainerAdapter).GetField("Containers", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);

        private void CreateErpDatabase(string connectionString)
        {
            // Assigns erpDb, which later tests and Bill rely on.
            erpDb = new SingleDbAccess(connectionString, new DbAccess(new SqliteDbFactory()));
            erpDb.ExecuteNonQuery(File.ReadAllText(Path.Combine(Global.CurrentDirectory, "Schema", "ErpAccount.sqlite.sql")));
            // Item 1 in unit group 1, not deleted; every barcode below points at it.
            erpDb.ExecuteNonQuery("insert into t_ICItem (FItemID, FNumber, FName, FUnitGroupID, FDeleted) values (1, '01.001', 'Bolt M8', 1, 0)");
            // Unit 10 of group 1 with coefficient 1, so a quantity in this unit is its base
            // quantity.
            erpDb.ExecuteNonQuery("insert into t_MeasureUnit (FMeasureUnitID, FItemID, FUnitGroupID, FCoefficient) values (10, 10, 1, 1)");
            // Barcode B0001 for item 1, unit 10, batch L01 and quantity 12. That 12 is the figure
            // the count and transfer tests expect to see posted.
            erpDb.ExecuteNonQuery("insert into T_MELNOMEX_BARCODE (FRowId, FBarcode, FItemID, FUnitID, FBatchNo, FQty, FAuxQty, FStatus, FBarcodeType) values (@Id, 'B0001', 1, 10, 'L01', 12, 12, 0, 0)", new IgnoreCaseHashtable { { "@Id", ItemBarcodeId } });
            // Positional insert, so the values follow the column order of t_Stock in the schema
            // script. Stock 1 numbered 01 is the count sheet's stock.
            erpDb.ExecuteNonQuery("insert into t_Stock values (1, '01', 'Main store', 1, 0)");
            // Stock 2 numbered 02; two tests set its FIsStockMgr to 1 before opening the count
            // screen.
            erpDb.ExecuteNonQuery("insert into t_Stock values (2, '02', 'Shop', 2, 0)");
            // Place 11, A1, in stock 1; the transfer reads it as the source place.
            erpDb.ExecuteNonQuery("insert into t_StockPlace values (11, 1, 'A1', 'Shelf A1')");
            // Place 21, S1, in stock 2; the move test expects 21 as the posted FSP.
            erpDb.ExecuteNonQuery("insert into t_StockPlace values (21, 2, 'S1', 'Shop floor')");
            // Count sheet 7 numbered PD0007, the one the count tests pick or type.
            erpDb.ExecuteNonQuery("insert into ICStockCheckProcess values (7, 'PD0007')");
            // The sheet's book figure: item 1 in stock 1, place 0, batch L01, FAuxQty 20. It is
            // the 20 in the expected "20/12".
            erpDb.ExecuteNonQuery("insert into ICInvBackup (FInterID, FItemID, FStockID, FStockPlaceID, FBatchNo, FUnitID, FAuxQty, FAdjQty) values (7, 1, 1, 0, 'L01', 10, 20, 0)");
            // Box BZ0001 with FBarcodeType 0; the exact-total test turns it into type 1 with
            // FConditionQty 1.
            erpDb.ExecuteNonQuery("insert into T_MELNOMEX_PACKAGE (FRowId, FBarcode, FStatus, FBarcodeType) values (@Id, 'BZ0001', 0, 0)", new IgnoreCaseHashtable { { "@Id", PackageId } });
        }

        /// <summary>
        /// The stock transfer's (ERP bill type 41) handheld setting, as ErpTerminalSettingForm saves it: a buffer record
        /// per scanned barcode, summed by item, with the four stock editors StockTransferStandard names; a scanned
        /// barcode is looked up in the metadata source T_MELNOMEX_BARCODE by FBarcode.
        /// </summary>
        private static void CreateTransferSetting(ISingleDbAccess db, Guid instance)
        {
            // The setting, its layout, the barcode source table and the barcode query, linked to
            // each other by these ids.
            Guid setting = Guid.NewGuid(), layout = Guid.NewGuid(), table = Guid.NewGuid(), query = Guid.NewGuid();
            DocumentScreensHost.Insert(db, "T_ErpTerminal_Setting", new IgnoreCaseHashtable { { "FRowID", setting }, { "FFunctionalID", TransferFunction }, { "FBillKey", "41" }, { "FBillType", 41 } });
            DocumentScreensHost.Insert(db, "T_ErpTerminal_Layout", new IgnoreCaseHashtable { { "FRowID", layout }, { "FSettingID", setting } });
            DocumentScreensHost.Insert(db, "T_Metadata_SourceTable", new IgnoreCaseHashtable { { "FRowID", table }, { "FTableType", 1 }, { "FOwnerID", instance },
                { "FTableName", "T_MELNOMEX_BARCODE" }, { "FChsName", "Barcode" }, { "FOrder", 1 } });
            DocumentScreensHost.Insert(db, "T_ErpTerminal_BarcodeQuery", new IgnoreCaseHashtable { { "FRowID", query }, { "FSettingID", setting }, { "FLinkSourceID", table } });
            // Order matters: index 0, FBarcode, starts a new buffer record, and indexes 0 to 2 are
            // filled from the barcode lookup. Indexes 3 to 6 are the two source and two
            // destination stock and place fields typed on the screen.
            string[] names = { "FBarcode", "FItemID", "FQty", "FSCStockNumber", "FSCSPNumber", "FDCStockNumber", "FDCSPNumber" };
            for (int i = 0; i < names.Length; i++)
            {
                Guid column = Guid.NewGuid();
                // FQty is summed and the rest group the records; only FItemID and FQty are match
                // columns. So two reads of the same item in the same stocks would sum into one
                // line.
                DocumentScreensHost.Insert(db, "T_ErpTerminal_BufferColumn", new IgnoreCaseHashtable { { "FRowID", column }, { "FSettingID", setting },
                    { "FColumnName", names[i] }, { "FChsName", names[i] }, { "FIsCommit", true }, { "FIsNewTriggerColumn", i == 0 },
                    { "FSummaryType", (int)(names[i] == "FQty" ? SummaryType.Sum : SummaryType.Grouping) },
                    { "FIsMatchColumn", names[i] == "FItemID" || names[i] == "FQty" }, { "FOrder", i } });
                // Every buffer column is also shown in the buffer view, in the same order.
                DocumentScreensHost.Insert(db, "T_ErpTerminal_BufferView", new IgnoreCaseHashtable { { "FRowID", Guid.NewGuid() }, { "FSettingID", setting }, { "FBufferColumnID", column }, { "FOrder", i } });
                // The first three names get a source column and a mapping from the barcode table;
                // the others get layout editors.
                if (i < 3)
                {
                    Guid source = Guid.NewGuid();
                    DocumentScreensHost.Insert(db, "T_Metadata_SourceColumn", new IgnoreCaseHashtable { { "FRowID", source }, { "FOwnerID", instance }, { "FTableID", table },
                        { "FColumnName", names[i] }, { "FChsName", names[i] }, { "FOrder", i } });
                    DocumentScreensHost.Insert(db, "T_ErpTerminal_BarcodeMapping", new IgnoreCaseHashtable { { "FRowID", Guid.NewGuid() }, { "FQueryID", query },
                        { "FLinkColumnID", source }, { "FBufferColumnID", column } });
                    if (i == 0)
                    {
                        // Has no where clause; it hits the single query row inserted above,
                        // setting FBarcode's source column as the column a scan is matched on. The
                        // Guid goes in as text.
                        db.ExecuteNonQuery("Update T_ErpTerminal_BarcodeQuery Set FQueryLinkColumnID = @Column", new IgnoreCaseHashtable { { "@Column", source.ToString() } });
                    }
                }
                else
                {
                    // Editor keys come out as txtFSCStockNumber and so on; value and display both
                    // bind to the same buffer column.
                    DocumentScreensHost.Insert(db, "T_ErpTerminal_Layout_Editor", new IgnoreCaseHashtable { { "FRowID", Guid.NewGuid() }, { "FLayoutID", layout },
                        { "FEditorKey", "txt" + names[i] }, { "FChsName", names[i] }, { "FValueBufferColumnID", column }, { "FDisplayBufferColumnID", column },
                        { "FIsReadOnly", false }, { "FIsHeaderColumn", false }, { "FOrder", i } });
                }
            }
        }

        [SetUp]
        public void Start()
        {
            // A new folder per test keeps the databases of separate tests apart.
            folder = Path.Combine(Path.GetTempPath(), "handheld-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            // Makes |DataDirectory| in the ERP service's connection string resolve to this folder.
            AppDomain.CurrentDomain.SetData("DataDirectory", folder);
            // BinaryGUID=False has SQLite store Guids as text, which is how the ids below are
            // passed.
            var db = new SingleDbAccess("Data Source=" + Path.Combine(folder, "Selvirio.db3") + ";BinaryGUID=False;", new DbAccess(new SqliteDbFactory()));
            db.ExecuteNonQuery(File.ReadAllText(Path.Combine(Global.CurrentDirectory, "Schema", "Selvirio.sqlite.sql")));
            Guid instance = Guid.NewGuid();
            // FRowID goes in as a string, the same form the setting rows use as FOwnerID.
            db.ExecuteNonQuery("Insert Into T_ErpInstance (FRowID, FNumber) Values (@id, @number)", new IgnoreCaseHashtable { { "@id", instance.ToString() }, { "@number", Account } });
            db.ExecuteNonQuery("Insert Into T_User (FRowID, FInstanceID, FName) Values (@id, @instance, 'admin')",
                new IgnoreCaseHashtable { { "@id", Guid.NewGuid().ToString() }, { "@instance", instance.ToString() } });
            CreateTransferSetting(db, instance);
            // The account file sits beside the business database under the name the ERP service's
            // connection string uses.
            CreateErpDatabase("Data Source=" + Path.Combine(folder, "Account001.db3") + ";BinaryGUID=False;");
            // 032 on the same folder (its |DataDirectory|): the business database and the account's database.
            erpService = ServerHost.ErpService(folder, new[] { Account + "|Account A01|Data Source=|DataDirectory|Account001.db3;BinaryGUID=False;" }, Account + "|admin|secret");

            // The application server's port, written into Communication.config before run.Start;
            // the SocketProxy below connects to the same port.
            int port = ServerHost.FreePort();
            ServerHost.SetValue(Path.Combine(Global.CurrentDirectory, "Communication.config"), "//param[@name='port']", "value", port);
            ServerHost.SetValue(Path.Combine(Global.CurrentDirectory, "AutoUpdate.xml"), "/AutoUpdate/ServerSetting", "port", ServerHost.FreePort());
            // The adapter keeps every container it was made over in one list, the first to resolve a type answering:
            // 033's is the only one while a test runs; the other fixtures' containers and Global's are given back after it.
            otherContainers.AddRange(AdapterContainers.Cast<object>());
            // Emptied so the containers made from here on are the only ones the adapter searches.
            AdapterContainers.Clear();
            // Taken before run.Start so Stop can restore whatever was current.
            otherAdapter = Global.Instance.ContainerAdapter;
            otherUnityContainer = Global.Instance.UnityContainer;
            run = new ApplicationRun();
            run.Start();

            // The client's services, as 001's ApplicationRun registers them: remote proxies through its
            // SocketProxy, the barcode portal and its manual device. The ERP adapter the screens resolve is the one
            // 033 registered (its proxy to 032).
            IContainerAdapter adapter = Global.Instance.ContainerAdapter;
            IUnityContainer container = Global.Instance.UnityContainer;
            // Built from the adapter current after run.Start, so the stream utility comes from the
            // server's container.
            proxy = new SocketProxy(adapter.Resolve<IStreamUtility>(), "127.0.0.1", port);
            // Gives the client its remote invoker; the sign-in call below goes through
            // RemoteInvoke.Current.
            RemoteInvoke.Initialize(proxy, adapter);
            container.RegisterInstance<IProxyFactory>(new ProxyFactory(null, adapter));
            portal = new BarcodePortal();
            device = new ManualBarcodeDevice();
            // The device is bound to the portal before the portal registers it, so scans sent
            // through it reach the portal's listeners.
            device.Initialize(portal);
            portal.RegisterDevice(device);
            container.RegisterInstance<IBarcodePortal>(portal);
            // A screen touched from another thread than its own throws, as on Windows.
            Control.CheckForIllegalCrossThreadCalls = true;
            // Also registered by name, alongside the portal itself.
            container.RegisterInstance<IBarcodeDevice>("ManualBarcodeDevice", device);

            // User, password and account match the T_User row and the credentials given to the ERP
            // service.
            var authInfo = new SelvirioAuthInfo { UserId = "admin", UserName = "admin", Password = "secret", ErpAccountNumber = Account, LoginType = (int)LoginType.Normal };
            // Run on a pool thread and waited with a limit, so a server that never answers fails
            // the setup after 30 s instead of hanging it.
            var login = Task.Run(() => RemoteInvoke.Current.Invoke(null, typeof(ISessionManager).GetMethod("Login"), new object[] { authInfo }));
            Assert.That(login.Wait(TimeSpan.FromSeconds(30)), Is.True, "no sign-in within 30 s");
            // The result is cast to Passport for its Session; both go on Global for the screens to
            // use.
            Global.Instance["Passport"] = login.Result;
            Global.Instance["Session"] = ((Passport)login.Result).Session;
            messages.Clear();
        }

        [TearDown]
        public void Stop()
        {
            // Shuts down the client proxy first, then the application server, then the ERP host.
            proxy.Stop();
            run.Dispose();
            erpService.Dispose();
            AdapterContainers.Clear();
            // Re-adds the saved containers in their original order, so their resolution order is
            // unchanged.
            otherContainers.ForEach(container => AdapterContainers.Add(container));
            otherContainers.Clear();
            Global.Instance.ContainerAdapter = otherAdapter;
            Global.Instance.UnityContainer = otherUnityContainer;
            // Lets finalizers of connections no longer referenced run before the folder is
            // removed, since an open SQLite file would stop Directory.Delete.
            GC.Collect();
            GC.WaitForPendingFinalizers();
            Directory.Delete(folder, true);
        }

        /// <summary>
        /// Opens the function's screen as the client's menu does and runs the steps while it is shown; every
        /// message box the screen raises is closed and its text kept in messages.
        /// </summary>
        private void Open(string typeName, string key, params System.Action<Form>[] steps)
        {
            // Only the transfer key gets the seeded function id; any other key gets a fresh one.
            var info = new FunctionalInfo { Id = key == TransferKey ? TransferFunction : Guid.NewGuid(), Key = key, Caption = key };
            info.Properties["FRowID"] = info.Id; // the T_Functional row, as the server gives it
            info.Properties["FFullTypeName"] = typeName;
            // A bill screen's link: the stock transfer (ERP bill type 41), entered without a source bill.
            info.Properties["CurrentBillLink"] = new BillLink { DestBillKey = "41", SourceBillKey = "", DestBillTitle = "Stock transfer" };
            // GetType with true throws if the type cannot be loaded, and the casts below require
            // the function to be a Form.
            var functional = (IFunctional)Activator.CreateInstance(Type.GetType(info.Properties["FFullTypeName"].ToString(), true));
            var form = (Form)functional;
            Exception failure = null;
            int step = 0;
            // Message boxes and dialogs are modal inside a step, so a second timer answers them OK (a question: yes).
            var closer = new Timer { Interval = 200 };
            closer.Tick += (sender, e) =>
            {
                // Copied with ToList because answering a box closes it and changes OpenForms.
                // Every open window except the screen counts as a box.
                foreach (Form box in System.Windows.Forms.Application.OpenForms.Cast<Form>().Where(x => x != form).ToList())
                {
                    // A message box keeps its text in the private msgbox_text field; any other
                    // window is recorded by its caption.
                    var text = box.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
                    messages.Add(text != null ? (string)text.GetValue(box) : box.Text);
                    // A list to pick from (the count sheets) is answered with its first entry.
                    foreach (ListBox list in box.Controls.OfType<ListBox>())
                    {
                        list.SelectedIndex = 0;
                    }
                    // A search (SearchForm) is answered with its first row.
                    foreach (ListView list in box.Controls.OfType<ListView>())
                    {
                        list.Items[0].Selected = true;
                        // Selects the first row, then presses the search form's own OK button so
                        // its choice is taken.
                        box.Controls.Find("btnOK", true).OfType<Button>().Single().PerformClick();
                    }
                    // Setting DialogResult on a modal form closes it, returning OK to the code
                    // that showed it.
                    box.DialogResult = DialogResult.OK;
                }
            };
            // Steps run one at a time, 300 ms apart, on the UI thread, so they may touch the
            // screen's controls.
            var timer = new Timer { Interval = 300 };
            timer.Tick += (sender, e) =>
            {
                // Stopped while a step runs because a box the step shows pumps messages; otherwise
                // the next tick would start the next step inside that box.
                timer.Stop();
                // After the last step, or after any failure, the screen closes. That ends Active
                // and lets Open return.
                if (step == steps.Length || failure != null)
                {
                    closer.Stop();
                    form.Close();
                    return;
                }
                try
                {
                    // The index advances before the call, so a failing step is not run again.
                    steps[step++](form);
                    // The user taps the screen again after a message (no window manager gives focus back).
                    if (!form.ContainsFocus)
                    {
                        FocusFirst(form);
                    }
                }
                catch (Exception ex)
                {
                    failure = ex;
                }
                // Restarted even after a failure, so the next tick closes the form.
                timer.Start();
            };
            // Initialised before the timers start. The code relies on Active showing the form and
            // not returning until the form is closed.
            functional.Initialization(info, null);
            timer.Start();
            closer.Start();
            functional.Active();
            timer.Dispose();
            closer.Dispose();
            if (failure != null)
            {
                // Thrown on the test thread, so a step's failed assertion fails the test.
                throw failure;
            }
        }

        /// <summary>
        /// Depth first: each child is tried itself before its descendants, and the search stops at
        /// the first control that takes focus.
        /// </summary>
        private static bool FocusFirst(Control parent)
        {
            foreach (Control child in parent.Controls)
            {
                if ((child.CanSelect && child.Focus()) || FocusFirst(child))
                {
                    return true;
                }
            }
            return false;
        }

        private static T Find<T>(Form form, string name) where T : Control
        {
            // Searches all descendants; Single throws unless exactly one control has the name.
            return (T)form.Controls.Find(name, true).Single();
        }

        private const string PackageForm = "Selvirio.AppClient.StandardPackageForm, Selvirio.AppClient";
        private const string TransferKey = "Func_Handheld_StockTransfer";

        /// <summary>The values of the bills the ERP posted of a type: the header, then each entry.</summary>
        private List<Newtonsoft.Json.Linq.JObject> Bill(string billKey)
        {
            // Single requires exactly one posted bill of the type. Its FHeader and each entry's
            // FValues hold JSON text, with entries taken in FEntryID order.
            var bill = erpDb.ExecuteDbRecords("select * from t_ErpBill where FTranType = @Key", new IgnoreCaseHashtable { { "@Key", billKey } }).Single();
            var values = new List<Newtonsoft.Json.Linq.JObject> { Newtonsoft.Json.Linq.JObject.Parse((string)bill["FHeader"]) };
            foreach (var entry in erpDb.ExecuteDbRecords("select FValues from t_ErpBillEntry where FInterID = @Id order by FEntryID", new IgnoreCaseHashtable { { "@Id", bill["FInterID"] } }))
                values.Add(Newtonsoft.Json.Linq.JObject.Parse((string)entry["FValues"]));
            return values;
        }

        [Test, Timeout(60000)]
        public void ScannedItemIsPackedIntoTheScannedBox()
        {
            // The item comes from a socket scanner (025 SocketBarcodeDevice), which reads on its own thread.
            var scanner = new SocketBarcodeDevice { Port = ServerHost.FreePort() };
            scanner.Initialize(portal);
            portal.RegisterDevice(scanner);
            scanner.Start();
            // Echoes back the first 32-bit value the device sends, before any barcode goes over
            // the connection.
            var wire = new StreamReWriter(new System.Net.Sockets.TcpClient("127.0.0.1", scanner.Port).GetStream());
            wire.WriteInt32(wire.ReadInt32());
            // The box is read first from the manual device; the item then arrives over the socket.
            Open(PackageForm, "Func_Handheld_Package",
                form => device.SendBarcode("BZ0001"),
                form =>
                {
                    Assert.That(Find<TextBox>(form, "txtBarcode").Text, Is.EqualTo("BZ0001"), "the box is open");
                    // Raw ASCII bytes, with no length prefix.
                    wire.WriteBytes(System.Text.Encoding.ASCII.GetBytes("B0001"));
                },
                form =>
                {
                    var list = Find<ListView>(form, "lstBarcodes");
                    Assert.That(list.Items.Count, Is.EqualTo(1));
                    Assert.That(list.Items[0].Text, Is.EqualTo("Bolt M8"));
                    Find<Button>(form, "btnSubmit").PerformClick();
                },
                form => Assert.That(Find<TextBox>(form, "txtBarcode").ReadOnly, Is.False, "the screen is reset for the next box: " + string.Join(" | ", messages)),
                form => Assert.That(form.Text, Is.EqualTo("Packing"), "the caption counts no labels after Submit"));
            scanner.Stop();

            // One message only: the result of the single Submit.
            Assert.That(messages, Is.EqualTo(new[] { "包装成功!" }));
            // Packing writes one entry linking the box's row to the item barcode's row.
            var entries = erpDb.ExecuteDbRecords("select * from T_MELNOMEX_PACKAGEENTRY");
            Assert.That(entries.Count, Is.EqualTo(1));
            Assert.That(entries[0]["FParentId"], Is.EqualTo(PackageId));
            Assert.That(entries[0]["FBarcodeId"], Is.EqualTo(ItemBarcodeId));
        }

        [Test, Timeout(60000)]
        public void BoxWithAnExactTotalTakesLabelsThatAddUpToIt()
        {
            // The packing print function's limit, as 031 AdvancePackageConditionForm saves it: the labels' FAuxQty
            // must add up to the box's FConditionQty.
            var settings = Global.Instance.ContainerAdapter.Resolve<IProxyFactory>().ResolveProxy<Selvirio.Business.SystemParameter.ISystemParameterManager>();
            settings.SaveSystemConfig("Func_Handheld_Package", "ConditionFunctionalKey", "Func_Desktop_Package_Print");
            settings.SaveSystemConfig("Func_Desktop_Package_Print", "UseCondition", true);
            settings.SaveSystemConfig("Func_Desktop_Package_Print", "ConditionContent",
                new IgnoreCaseHashtable { { "FAuxQty", Selvirio.AppClient.PackageConditionBuilder.Describe("Qty", 3, "FConditionQty") } });
            // Every package row is BZ0001, now of type 1 with a required total of 1.
            erpDb.ExecuteNonQuery("update T_MELNOMEX_PACKAGE set FBarcodeType = 1, FConditionQty = 1");
            var steps = new List<System.Action<Form>> { form => device.SendBarcode("BZ0001") };
            for (int i = 1; i <= 10; i++)
            {
                string label = "T" + i;
                // Ten labels of item 1 with quantity 0.1 and no batch: 10 × 0.1 = 1, the box's
                // FConditionQty.
                erpDb.ExecuteNonQuery("insert into T_MELNOMEX_BARCODE (FRowId, FBarcode, FItemID, FUnitID, FQty, FAuxQty, FStatus, FBarcodeType) values (@Id, @Barcode, 1, 10, 0.1, 0.1, 0, 0)",
                    new IgnoreCaseHashtable { { "@Id", Guid.NewGuid() }, { "@Barcode", label } });
                // label is declared inside the loop, so each step sends its own barcode.
                steps.Add(form => device.SendBarcode(label));
            }
            steps.Add(form => Find<Button>(form, "btnSubmit").PerformClick());
            Open(PackageForm, "Func_Handheld_Package", steps.ToArray());

            Assert.That(messages, Is.EqualTo(new[] { "包装成功!" }), "ten labels of 0.1 fill a box of 1");
        }

        [Test, Timeout(60000)]
        public void UnknownOrRepeatedBarcodeIsRefused()
        {
            // In order: an item before any box is refused, the box opens, an unknown code is
            // refused, the item is taken, then read again and refused. That leaves three messages
            // and one row.
            Open(PackageForm, "Func_Handheld_Package",
                form => device.SendBarcode("B0001"),
                form => device.SendBarcode("BZ0001"),
                form => device.SendBarcode("B9999"),
                form => device.SendBarcode("B0001"),
                form => device.SendBarcode("B0001"),
                form => Assert.That(Find<ListView>(form, "lstBarcodes").Items.Count, Is.EqualTo(1), string.Join(" | ", messages)));

            Assert.That(messages.Count, Is.EqualTo(3), string.Join(" | ", messages));
            Assert.That(messages[0], Does.Contain("请先输入包装条码"), "an item before any box");
            Assert.That(messages[1], Does.Contain("条形码:B9999 不存在"));
            Assert.That(messages[2], Does.Contain("条形码:B0001 已被扫描"), "scanned twice");
        }

        [Test, Timeout(60000)]
        public void ScannedItemIsCountedOnTheCountSheetAndSubmitted()
        {
            // Find opens the count sheet list, which the closer answers with its first entry,
            // sheet PD0007.
            Open("Selvirio.AppClient.StandardPhysicalCount2, Selvirio.AppClient", "Func_Handheld_PhysicalCount",
                form => Find<Button>(form, "btnFind").PerformClick(),
                form => device.SendBarcode("CK01|CW*"),
                form => device.SendBarcode("B0001"),
                form =>
                {
                    ListViewItem sheetRow = Find<ListView>(form, "lstPyhDetail").Items[0];
                    // Columns 8 and 9 show the sheet's book figure, 20 from ICInvBackup, and the
                    // counted 12 from barcode B0001.
                    Assert.That(sheetRow.SubItems[8].Text + "/" + sheetRow.SubItems[9].Text, Is.EqualTo("20/12"), string.Join(" | ", messages));
                    Find<Button>(form, "btnSubmit").PerformClick();
                });

            Assert.That(messages, Is.EqualTo(new[] { "盘点方案", "盘点单:PD0007提交成功!" }));
            // The count posts as bill type 1000.
            var bill = Bill("1000");
            Assert.That((int)bill[0]["FProcess"], Is.EqualTo(7), "posted against the count sheet");
            var place = bill.Skip(1).Single();
            // Stock id 1 and place 0, the sheet row's own stock and place.
            Assert.That(place["FStock"] + "/" + place["FSP"], Is.EqualTo("1/0"), "the stock's id, no place");
            var counted = place["FBarcode"].Single();
            Assert.That(counted["FBarcode"] + " " + counted["FQty"], Is.EqualTo("B0001 12"));
        }

        [Test, Timeout(60000)]
        public void OfflineCountTakesTheTypedSheetNumber()
        {
            Open("Selvirio.AppClient.StandardPhysicalCount2, Selvirio.AppClient", "Func_Handheld_PhysicalCount",
                form =>
                {
                    // Offline mode with the number typed in place of a pick from the list.
                    Find<RadioButton>(form, "rdoOffline").Checked = true;
                    Find<TextBox>(form, "txtPhysicalNo").Text = "PD0007";
                    Find<Button>(form, "btnFind").PerformClick();
                },
                form =>
                {
                    var sheetNumber = Find<TextBox>(form, "txtPhysicalNo");
                    Assert.That(sheetNumber.Text + (sheetNumber.ReadOnly ? " (taken)" : ""), Is.EqualTo("PD0007 (taken)"), string.Join(" | ", messages));
                });

            // The one question is answered yes by the closer, after which the number box becomes
            // read-only.
            Assert.That(messages, Is.EqualTo(new[] { "是否以盘点单:PD0007 号作为盘点依据" }));
        }

        [Test, Timeout(60000)]
        public void ItemOffTheSheetReadInAPlaceManagedStockWithoutAPlaceGetsItsOwnRow()
        {
            // Marks the Shop stock as place-managed.
            erpDb.ExecuteNonQuery("update t_Stock set FIsStockMgr = 1 where FNumber = '02'");
            Open("Selvirio.AppClient.StandardPhysicalCount2, Selvirio.AppClient", "Func_Handheld_PhysicalCount",
                form => Find<Button>(form, "btnFind").PerformClick(),
                form => device.SendBarcode("CK02|CW*"),
                form => device.SendBarcode("B0001"),
                form =>
                {
                    var rows = Find<ListView>(form, "lstPyhDetail").Items.Cast<ListViewItem>().Select(x => x.Text + "/" + x.SubItems[1].Text + " " + x.SubItems[9].Text);
                    // The sheet's Main store row stays at 0, and the item read in Shop, with no
                    // place read, is added as its own row of 12.
                    Assert.That(rows, Is.EquivalentTo(new[] { "Main store/ 0", "Shop/ 12" }), string.Join(" | ", messages));
                });
        }

        [Test, Timeout(60000)]
        public void StockAndPlaceReadAfterAnItemMoveItsSheetRowAsTheyMoveItsPosting()
        {
            // Marks the Shop stock as place-managed.
            erpDb.ExecuteNonQuery("update t_Stock set FIsStockMgr = 1 where FNumber = '02'");
            Open("Selvirio.AppClient.StandardPhysicalCount2, Selvirio.AppClient", "Func_Handheld_PhysicalCount",
                form => Find<Button>(form, "btnFind").PerformClick(),
                form => device.SendBarcode("CK01|CW*"),
                form => device.SendBarcode("B0001"),
                form => device.SendBarcode("CK02|CW*"),
                form => device.SendBarcode("CK02|CWS1"),
                form =>
                {
                    var rows = Find<ListView>(form, "lstPyhDetail").Items.Cast<ListViewItem>().Select(x => x.Text + "/" + x.SubItems[1].Text + " " + x.SubItems[9].Text);
                    // The row counted in Main store now shows Shop and place Shop floor with 12,
                    // and the sheet keeps a Main store row at 0.
                    Assert.That(rows, Is.EquivalentTo(new[] { "Main store/ 0", "Shop/Shop floor 12" }), string.Join(" | ", messages));
                    Find<Button>(form, "btnSubmit").PerformClick();
                });

            var place = Bill("1000").Skip(1).Single();
            // Stock id 2 and place id 21, the ids of Shop and Shop floor.
            Assert.That(place["FStock"] + "/" + place["FSP"], Is.EqualTo("2/21"), "posted where the sheet shows it");
        }

        [Test, Timeout(60000)]
        public void CountsStockSearchPicksAStockAsAReadDoes()
        {
            Open("Selvirio.AppClient.StandardPhysicalCount2, Selvirio.AppClient", "Func_Handheld_PhysicalCount",
                form => typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Find<LinkLabel>(form, "lnkStock"), new object[] { EventArgs.Empty }),
                form => Assert.That(Find<TextBox>(form, "txtStock").Text, Is.Not.Empty, string.Join(" | ", messages)));

            // The single message is the search form's caption.
            Assert.That(messages, Has.Count.EqualTo(1), "the search form, no error");
        }

        [Test, Timeout(60000)]
        public void ScannedItemIsTransferredBetweenTheScannedStocksAndSubmitted()
        {
            // B0001 is read first so a buffer record exists for the stock reads that follow.
            Open("Selvirio.AppClient.StockTransferStandard, Selvirio.AppClient", TransferKey,
                form => device.SendBarcode("B0001"),
                // The stocks' tab is shown while the stocks are read.
                form => { var tab = Find<TabPage>(form, "tabTransferInfo"); ((TabControl)tab.Parent).SelectedTab = tab; },
                form => device.SendBarcode("CK01|CWA1"),
                form => device.SendBarcode("CK02|CWS1"),
                form => Find<Button>(form, "btnCommit").PerformClick());

            // The one question before the commit is answered by the closer.
            Assert.That(messages, Is.EqualTo(new[] { "Is submit" }), "asked before the commit");
            // The bill's record: the scanned barcode, taken out of the first scanned stock place into the second.
            var record = Bill("41").Skip(1).Single();
            // The posted entry's fields carry the suffix __1.
            Assert.That(record["FBarcode__1"] + " " + record["FQty__1"], Is.EqualTo("B0001 12"));
            Assert.That(record["FSCStockNumber__1"] + "/" + record["FSCSPNumber__1"] + " > " + record["FDCStockNumber__1"] + "/" + record["FDCSPNumber__1"], Is.EqualTo("01/A1 > 02/S1"));
        }
    }
}

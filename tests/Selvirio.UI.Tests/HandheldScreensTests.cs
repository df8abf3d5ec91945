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
    /// tests/Selvirio.AppServer.Tests runs it. The ERP side is a SQLite database the fixture creates; its ERP adapter
    /// plug-in (the class 032 loads as AdapterInfo "ErpAdapter", of which the repository has only the account lists) is
    /// the double below, which stands in 033's container: so 033 shares this domain (not ServerHost's one of its own).
    /// </summary>
    [TestFixture, NonParallelizable]
    public class HandheldScreensTests
    {
        private const string Account = "A01";
        private static readonly Guid ItemBarcodeId = Guid.NewGuid();
        private static readonly Guid PackageId = Guid.NewGuid();

        private string folder;
        private ApplicationRun run;
        private SocketProxy proxy;
        private ISingleDbAccess erpDb;
        private ErpAdapterDouble erpAdapter;
        private ManualBarcodeDevice device;
        private readonly List<string> messages = new List<string>();
        private readonly List<object> otherContainers = new List<object>();
        private IContainerAdapter otherAdapter;
        private object otherUnityContainer;
        private static readonly System.Collections.IList AdapterContainers =
            (System.Collections.IList)typeof(UnityContainerAdapter).GetField("Containers", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);

        /// <summary>The ERP database is SQL Server; its two-argument isnull is SQLite's ifnull, its dbo schema SQLite's main.</summary>
        private class ErpSqliteDbFactory : SqliteDbFactory
        {
            public override DbCommand CreateDbCommand(DbConnection connection, string commandText)
            {
                return base.CreateDbCommand(connection, Regex.Replace(Regex.Replace(commandText, @"\bisnull\s*\(", "ifnull(", RegexOptions.IgnoreCase), @"\bdbo\.", ""));
            }
        }

        /// <summary>
        /// The ERP plug-in: one account, and barcode queries that run the request's script ("sql__##__column")
        /// for the scanned barcode; a box (Package_QueryScriptValue) is answered as a package, with its entries
        /// when Package_ExpandDeep asks for them.
        /// </summary>
        private class ErpAdapterDouble : IErpAdapter
        {
            private readonly ErpAccountInfo account;
            private readonly ISingleDbAccess db;
            public readonly List<CommitRequest> Commits = new List<CommitRequest>();
            public ErpAdapterDouble(ErpAccountInfo account, ISingleDbAccess db) { this.account = account; this.db = db; }
            public IList<ErpAccountInfo> GetAvailableAccounts() { return new List<ErpAccountInfo> { account }; }
            public IList<ErpAccountInfo> GetAllErpAccountsInSystem() { return GetAvailableAccounts(); }

            /// <summary>The script's rows whose columns (after the query, each behind "__##__") hold the values.</summary>
            private IList<IgnoreCaseHashtable> Run(object script, params string[] values)
            {
                string[] parts = Regex.Split((string)script, "__##__");
                var parser = new SqlParser(parts[0]);
                var arguments = new IgnoreCaseHashtable();
                for (int i = 1; i < parts.Length; i++)
                {
                    parser.AddWhere(parts[i] + " = @Value" + i);
                    arguments["@Value" + i] = values[i - 1];
                }
                return db.ExecuteDbRecords(parser.CurrentSql, arguments);
            }

            public OperationResponse Query(SelvirioAuthInfo authInfo, BarcodeRequest request)
            {
                var response = new OperationResponse { Barcode = request.Barcode };
                bool isPackage = request.Arguments.ContainsKey("Package_QueryScriptValue");
                // A bill screen asks by its bill link, with no script: the barcode's item and quantity.
                object script = request.Arguments.ContainsKey("BillLink")
                    ? "select b.FBarcode, b.FItemID, i.FName as FItemName, b.FQty from T_MELNOMEX_BARCODE b inner join t_ICItem i on i.FItemID = b.FItemID__##__b.FBarcode"
                    : request.Arguments[isPackage ? "Package_QueryScriptValue" : "QueryScriptValue"];
                response.Category = request.Arguments.ContainsKey("QueryScriptCategory") ? Convert.ToInt32(request.Arguments["QueryScriptCategory"]) : BarcodeCategory.StandardBarcode;
                // A stock place's label (CK and the stock's number, |CW and the place's) is looked up by both numbers
                // where the screen's script asks for both, else it is the stock, which keeps no places.
                Match place = Regex.Match(request.Barcode, @"^CK(.+)\|CW(.+)$");
                if (place.Success && Regex.Split((string)script, "__##__").Length < 3)
                {
                    script = "select FItemID as FStockID, FNumber as FStockNumber, FName as FStockName from t_Stock__##__FNumber";
                    response.Category = BarcodeCategory.StockFromStockManager;
                }
                IList<IgnoreCaseHashtable> rows = place.Success ? Run(script, place.Groups[1].Value, place.Groups[2].Value) : Run(script, request.Barcode);
                if (rows.Count == 0)
                {
                    response.Category = 0;
                    response.ErrorCode = -1;
                    response.ErrorMessage = "not found: " + request.Barcode;
                    return response;
                }
                if (!isPackage)
                {
                    response.PrimaryRecords.AddRange(rows);
                    return response;
                }
                response.Category = BarcodeCategory.Package;
                response.HelperRecord.CopyFrom(rows[0]);
                if (request.Arguments.ContainsKey("Package_ExpandDeep"))
                {
                    foreach (var entry in db.ExecuteDbRecords("select b.*, 0 as FIsPackage from T_MELNOMEX_PACKAGEENTRY e inner join T_MELNOMEX_BARCODE b on b.FRowId = e.FBarcodeId where e.FParentId = @Id",
                        new IgnoreCaseHashtable { { "@Id", rows[0]["FRowId"] } }))
                    {
                        entry["FIsPackage"] = false;
                        response.PrimaryRecords.Add(entry);
                    }
                }
                return response;
            }

            public object LoginSystem(SelvirioAuthInfo authInfo) { return true; }
            public IList<string> GetAccountUsers(string accountNumber) { throw new NotSupportedException(); }
            public List<BillLink> GetAllBillLinks(SelvirioAuthInfo authInfo) { throw new NotSupportedException(); }
            public List<BillLink> GetUsedBillLinks(SelvirioAuthInfo authInfo) { throw new NotSupportedException(); }
            /// <summary>
            /// A stock transfer's setting: a record per scanned barcode, summed by item, with the four stock editors
            /// of the transfer (StockTransferStandard names them).
            /// </summary>
            public ScmBillSetting GetScmBillSetting(SelvirioAuthInfo authInfo, BillLink billLink)
            {
                var setting = new ScmBillSetting { CurrentLink = billLink, CanAppendNotInSourceBillRecord = true };
                foreach (string name in new[] { "FBarcode", "FItemID", "FItemName", "FQty", "FSCStockNumber", "FSCSPNumber", "FDCStockNumber", "FDCSPNumber" })
                {
                    var column = new BufferColumn { ColumnName = name, IsCommit = true, IsTriggerNew = name == "FBarcode",
                        Summary = name == "FQty" ? SummaryType.Sum : SummaryType.Grouping };
                    setting.BufferColumns.Add(column);
                    setting.BufferListViewColumns.Add(column);
                    if (name.StartsWith("FSC") || name.StartsWith("FDC"))
                    {
                        var editor = new EditorInfo { EditorKey = "txt" + name, ValueColumn = column, DisplayColumn = column };
                        editor.Properties["FIsReadOnly"] = false;
                        setting.RecordEditorInfos.Add(editor);
                    }
                }
                setting.SummaryColumns.Add(new SummaryColumn { BufferColumnName = "FItemID", SummaryColumnName = "FItemID", SummaryType = SummaryType.Grouping });
                setting.SummaryColumns.Add(new SummaryColumn { BufferColumnName = "FQty", SummaryColumnName = "FQty", SummaryType = SummaryType.Sum });
                return setting;
            }
            public IList<IgnoreCaseHashtable> GetScmSourceBillHeaderList(SelvirioAuthInfo authInfo, BillLink billLink, string filter) { throw new NotSupportedException(); }
            public List<IgnoreCaseHashtable> GetScmSourceBillDetailList(SelvirioAuthInfo authInfo, BillLink billLink, object primaryValue, IgnoreCaseHashtable selectColumnValues, List<string> summaryColumns) { throw new NotSupportedException(); }
            public OperationResponse Commit(SelvirioAuthInfo authInfo, BillLink billLink, CommitRequest commitRequest)
            {
                Commits.Add(commitRequest);
                // The bill made, which a bill screen prints from.
                var response = new OperationResponse();
                response.PrimaryRecords.Add(new IgnoreCaseHashtable { { "FBillNo", "BILL" + Commits.Count } });
                return response;
            }
            public void CleanServiceSettingBuffer() { }
        }

        private void CreateErpDatabase(string connectionString)
        {
            erpDb = new SingleDbAccess(connectionString, new DbAccess(new ErpSqliteDbFactory()));
            erpDb.ExecuteNonQuery("create table t_ICItem (FItemID int primary key, FNumber varchar(80), FName varchar(80), FUnitGroupID int, FUnitID int, FSecUnitID int, FDeleted int)");
            erpDb.ExecuteNonQuery("create table t_MeasureUnit (FMeasureUnitID int primary key, FItemID int, FUnitGroupID int, FCoefficient float, FName varchar(80), FNumber varchar(80))");
            erpDb.ExecuteNonQuery("create table T_MELNOMEX_BARCODE (FRowId GUID primary key, FBarcode varchar(80), FItemID int, FUnitID int, FBatchNo varchar(80), FQty float, FAuxQty float, FStatus int, FBarcodeType int, FKFDate datetime, FKFPeriod int, FAuxClassID int, FAuxPropID int, FStockID int, FSPID int)");
            erpDb.ExecuteNonQuery("create table t_Stock (FItemID int primary key, FNumber varchar(80), FName varchar(80), FSPGroupID int)");
            erpDb.ExecuteNonQuery("create table t_StockPlace (FSPID int primary key, FSPGroupID int, FNumber varchar(80), FName varchar(80))");
            erpDb.ExecuteNonQuery("create table t_AuxItem (FItemID int primary key, FItemClassID int, FNumber varchar(80), FName varchar(80))");
            // A count sheet and the stock it counts (SQL Server's "FOverQty=Case …" reads in SQLite as a test of the column).
            erpDb.ExecuteNonQuery("create table ICStockCheckProcess (FID int primary key, FProcessID varchar(80))");
            erpDb.ExecuteNonQuery("create table ICInvBackup (FInterID int, FItemID int, FStockID int, FStockPlaceID int, FBatchNo varchar(80), FMtoNo varchar(80), FKFDate datetime, FKFPeriod int, FAuxPropID int, FUnitID int, FAuxQty float, FAdjQty float, FMinus float, FOverQty float, FDownQty float, FCUUnitQty float)");
            erpDb.ExecuteNonQuery("create table T_MELNOMEX_PACKAGE (FRowId GUID primary key, FBarcode varchar(80), FStatus int, FBarcodeType int, FConditionQty float, FConditionBatchNo varchar(80), FConditionItemID int, FDescription varchar(200), FCreateDate datetime, FCreateUserName varchar(80))");
            erpDb.ExecuteNonQuery("create table T_MELNOMEX_PACKAGEENTRY (FRowId GUID primary key, FParentId GUID, FBarcodeId GUID, FQty float, FAuxQty float)");
            erpDb.ExecuteNonQuery("insert into t_ICItem (FItemID, FNumber, FName, FUnitGroupID, FDeleted) values (1, '01.001', 'Bolt M8', 1, 0)");
            erpDb.ExecuteNonQuery("insert into t_MeasureUnit (FMeasureUnitID, FItemID, FUnitGroupID, FCoefficient) values (10, 10, 1, 1)");
            erpDb.ExecuteNonQuery("insert into T_MELNOMEX_BARCODE (FRowId, FBarcode, FItemID, FUnitID, FBatchNo, FQty, FAuxQty, FStatus, FBarcodeType) values (@Id, 'B0001', 1, 10, 'L01', 12, 12, 0, 0)", new IgnoreCaseHashtable { { "@Id", ItemBarcodeId } });
            erpDb.ExecuteNonQuery("insert into t_Stock values (1, '01', 'Main store', 1)");
            erpDb.ExecuteNonQuery("insert into t_Stock values (2, '02', 'Shop', 2)");
            erpDb.ExecuteNonQuery("insert into t_StockPlace values (11, 1, 'A1', 'Shelf A1')");
            erpDb.ExecuteNonQuery("insert into t_StockPlace values (21, 2, 'S1', 'Shop floor')");
            erpDb.ExecuteNonQuery("insert into ICStockCheckProcess values (7, 'PD0007')");
            erpDb.ExecuteNonQuery("insert into ICInvBackup (FInterID, FItemID, FStockID, FStockPlaceID, FBatchNo, FUnitID, FAuxQty, FAdjQty) values (7, 1, 1, 0, 'L01', 10, 20, 0)");
            erpDb.ExecuteNonQuery("insert into T_MELNOMEX_PACKAGE (FRowId, FBarcode, FStatus, FBarcodeType) values (@Id, 'BZ0001', 0, 0)", new IgnoreCaseHashtable { { "@Id", PackageId } });
        }

        [SetUp]
        public void Start()
        {
            folder = Path.Combine(Path.GetTempPath(), "handheld-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            AppDomain.CurrentDomain.SetData("DataDirectory", folder);
            var db = new SingleDbAccess("Data Source=" + Path.Combine(folder, "Selvirio.db3") + ";BinaryGUID=False;", new DbAccess(new SqliteDbFactory()));
            db.ExecuteNonQuery(File.ReadAllText(Path.Combine(Global.CurrentDirectory, "Schema", "Selvirio.sqlite.sql")));
            Guid instance = Guid.NewGuid();
            db.ExecuteNonQuery("Insert Into T_ErpInstance (FRowID, FNumber) Values (@id, @number)", new IgnoreCaseHashtable { { "@id", instance.ToString() }, { "@number", Account } });
            db.ExecuteNonQuery("Insert Into T_User (FRowID, FInstanceID, FName) Values (@id, @instance, 'admin')",
                new IgnoreCaseHashtable { { "@id", Guid.NewGuid().ToString() }, { "@instance", instance.ToString() } });
            string erpConnection = "Data Source=" + Path.Combine(folder, "Account001.db3") + ";BinaryGUID=False;";
            CreateErpDatabase(erpConnection);

            int port = ServerHost.FreePort();
            ServerHost.SetValue(Path.Combine(Global.CurrentDirectory, "Communication.config"), "//param[@name='port']", "value", port);
            ServerHost.SetValue(Path.Combine(Global.CurrentDirectory, "AutoUpdate.xml"), "/AutoUpdate/ServerSetting", "port", ServerHost.FreePort());
            // The adapter keeps every container it was made over in one list, the first to resolve a type answering:
            // 033's is the only one while a test runs; the other fixtures' containers and Global's are given back after it.
            otherContainers.AddRange(AdapterContainers.Cast<object>());
            AdapterContainers.Clear();
            otherAdapter = Global.Instance.ContainerAdapter;
            otherUnityContainer = Global.Instance.UnityContainer;
            run = new ApplicationRun();
            run.Start();

            // The client's services, as 001's ApplicationRun registers them: remote proxies through its
            // SocketProxy, the barcode portal and its manual device; the ERP plug-in stands behind the server.
            IContainerAdapter adapter = Global.Instance.ContainerAdapter;
            IUnityContainer container = Global.Instance.UnityContainer;
            proxy = new SocketProxy(adapter.Resolve<IStreamUtility>(), "127.0.0.1", port);
            RemoteInvoke.Initialize(proxy, adapter);
            erpAdapter = new ErpAdapterDouble(new ErpAccountInfo { AccountId = Account, ConnectionString = erpConnection }, erpDb);
            container.RegisterInstance<IErpAdapter>(erpAdapter);
            container.RegisterInstance<IProxyFactory>(new ProxyFactory(null, adapter));
            // The server reaches the ERP database through its "MsSql" access, SQLite here.
            container.RegisterInstance<IDbAccess>("MsSql", new DbAccess(new ErpSqliteDbFactory()));
            var portal = new BarcodePortal();
            device = new ManualBarcodeDevice();
            device.Initialize(portal);
            portal.RegisterDevice(device);
            container.RegisterInstance<IBarcodePortal>(portal);
            container.RegisterInstance<IBarcodeDevice>("ManualBarcodeDevice", device);

            var authInfo = new SelvirioAuthInfo { UserId = "admin", UserName = "admin", ErpAccountNumber = Account, LoginType = (int)LoginType.Normal };
            var login = Task.Run(() => RemoteInvoke.Current.Invoke(null, typeof(ISessionManager).GetMethod("Login"), new object[] { authInfo }));
            Assert.That(login.Wait(TimeSpan.FromSeconds(30)), Is.True, "no sign-in within 30 s");
            Global.Instance["Passport"] = login.Result;
            Global.Instance["Session"] = ((Passport)login.Result).Session;
            // The account's database under its number, as the screens reach it (through 033, which registers it).
            adapter.Resolve<IMiddleAdapter>().InitializeAccountDbAccess(Account);
            messages.Clear();
        }

        [TearDown]
        public void Stop()
        {
            proxy.Stop();
            run.Dispose();
            AdapterContainers.Clear();
            otherContainers.ForEach(container => AdapterContainers.Add(container));
            otherContainers.Clear();
            Global.Instance.ContainerAdapter = otherAdapter;
            Global.Instance.UnityContainer = otherUnityContainer;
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
            var info = new FunctionalInfo { Id = Guid.NewGuid(), Key = key, Caption = key };
            info.Properties["FRowID"] = info.Id; // the T_Functional row, as the server gives it
            info.Properties["FFullTypeName"] = typeName;
            // A bill screen's link: the stock transfer (ERP bill type 41), entered without a source bill.
            info.Properties["CurrentBillLink"] = new BillLink { DestBillKey = "41", SourceBillKey = "", DestBillTitle = "Stock transfer" };
            var functional = (IFunctional)Activator.CreateInstance(Type.GetType(info.Properties["FFullTypeName"].ToString(), true));
            var form = (Form)functional;
            Exception failure = null;
            int step = 0;
            // Message boxes and dialogs are modal inside a step, so a second timer answers them OK (a question: yes).
            var closer = new Timer { Interval = 200 };
            closer.Tick += (sender, e) =>
            {
                foreach (Form box in System.Windows.Forms.Application.OpenForms.Cast<Form>().Where(x => x != form).ToList())
                {
                    var text = box.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
                    messages.Add(text != null ? (string)text.GetValue(box) : box.Text);
                    // A list to pick from (the count sheets) is answered with its first entry.
                    foreach (ListBox list in box.Controls.OfType<ListBox>())
                    {
                        list.SelectedIndex = 0;
                    }
                    box.DialogResult = DialogResult.OK;
                }
            };
            var timer = new Timer { Interval = 300 };
            timer.Tick += (sender, e) =>
            {
                timer.Stop();
                if (step == steps.Length || failure != null)
                {
                    closer.Stop();
                    form.Close();
                    return;
                }
                try
                {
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
                timer.Start();
            };
            functional.Initialization(info, null);
            timer.Start();
            closer.Start();
            functional.Active();
            timer.Dispose();
            closer.Dispose();
            if (failure != null)
            {
                throw failure;
            }
        }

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
            return (T)form.Controls.Find(name, true).Single();
        }

        private const string PackageForm = "Selvirio.AppClient.StandardPackageForm, Selvirio.AppClient";

        [Test, Timeout(60000)]
        public void ScannedItemIsPackedIntoTheScannedBox()
        {
            Open(PackageForm, "Func_Handheld_Package",
                form => device.SendBarcode("BZ0001"),
                form =>
                {
                    Assert.That(Find<TextBox>(form, "txtBarcode").Text, Is.EqualTo("BZ0001"), "the box is open");
                    device.SendBarcode("B0001");
                },
                form =>
                {
                    var list = Find<ListView>(form, "lstBarcodes");
                    Assert.That(list.Items.Count, Is.EqualTo(1));
                    Assert.That(list.Items[0].Text, Is.EqualTo("Bolt M8"));
                    Find<Button>(form, "btnSubmit").PerformClick();
                },
                form => Assert.That(Find<TextBox>(form, "txtBarcode").ReadOnly, Is.False, "the screen is reset for the next box: " + string.Join(" | ", messages)));

            Assert.That(messages, Is.EqualTo(new[] { "包装成功!" }));
            var entries = erpDb.ExecuteDbRecords("select * from T_MELNOMEX_PACKAGEENTRY");
            Assert.That(entries.Count, Is.EqualTo(1));
            Assert.That(entries[0]["FParentId"], Is.EqualTo(PackageId));
            Assert.That(entries[0]["FBarcodeId"], Is.EqualTo(ItemBarcodeId));
        }

        [Test, Timeout(60000)]
        public void UnknownOrRepeatedBarcodeIsRefused()
        {
            Open(PackageForm, "Func_Handheld_Package",
                form => device.SendBarcode("B0001"),
                form => device.SendBarcode("BZ0001"),
                form => device.SendBarcode("B9999"),
                form => device.SendBarcode("B0001"),
                form => device.SendBarcode("B0001"),
                form => Assert.That(Find<ListView>(form, "lstBarcodes").Items.Count, Is.EqualTo(1), string.Join(" | ", messages)));

            Assert.That(messages.Count, Is.EqualTo(3), string.Join(" | ", messages));
            Assert.That(messages[0], Does.Contain("请先输入包装条码"), "an item before any box");
            Assert.That(messages[1], Does.Contain("not found: B9999"));
            Assert.That(messages[2], Does.Contain("条形码:B0001 已被扫描"), "scanned twice");
        }

        [Test, Timeout(60000)]
        public void ScannedItemIsCountedOnTheCountSheetAndSubmitted()
        {
            Open("Selvirio.AppClient.StandardPhysicalCount2, Selvirio.AppClient", "Func_Handheld_PhysicalCount",
                form => Find<Button>(form, "btnFind").PerformClick(),
                form => device.SendBarcode("CK01|CW*"),
                form => device.SendBarcode("B0001"),
                form =>
                {
                    ListViewItem sheetRow = Find<ListView>(form, "lstPyhDetail").Items[0];
                    Assert.That(sheetRow.SubItems[8].Text + "/" + sheetRow.SubItems[9].Text, Is.EqualTo("20/12"), string.Join(" | ", messages));
                    Find<Button>(form, "btnSubmit").PerformClick();
                });

            Assert.That(messages, Is.EqualTo(new[] { "盘点方案", "盘点单:PD0007提交成功!" }));
            CommitRequest commit = erpAdapter.Commits.Single();
            Assert.That(commit.HelperRecords[0]["FProcess"], Is.EqualTo(7));
            var place = commit.PrimaryRecords.Single();
            Assert.That(place["FStock"] + "/" + place["FSP"], Is.EqualTo("1/0"), "the stock's id, no place");
            var counted = ((List<IgnoreCaseHashtable>)place["FBarcode"]).Single();
            Assert.That(counted["FBarcode"] + " " + counted["FQty"], Is.EqualTo("B0001 12"));
        }

        [Test, Timeout(60000)]
        public void ScannedItemIsTransferredBetweenTheScannedStocksAndSubmitted()
        {
            Open("Selvirio.AppClient.StockTransferStandard, Selvirio.AppClient", "Func_Handheld_StockTransfer",
                form => device.SendBarcode("B0001"),
                form => device.SendBarcode("CK01|CWA1"),
                form => device.SendBarcode("CK02|CWS1"),
                form => Find<Button>(form, "btnCommit").PerformClick());

            Assert.That(messages, Is.EqualTo(new[] { "Is submit" }), "asked before the commit");
            // The bill's record: the scanned barcode, taken out of the first scanned stock place into the second.
            var record = erpAdapter.Commits.Single().PrimaryRecords.Single();
            Assert.That(record["FBarcode__1"] + " " + record["FQty__1"], Is.EqualTo("B0001 12"));
            Assert.That(record["FSCStockNumber__1"] + "/" + record["FSCSPNumber__1"] + " > " + record["FDCStockNumber__1"] + "/" + record["FDCSPNumber__1"], Is.EqualTo("01/A1 > 02/S1"));
        }
    }
}

/*
 * Runs the inventory client's real Program.Main on the test thread and drives its windows from a
 * WinForms Timer, because Main returns only once the main window closes. Each tick inspects
 * Application.OpenForms, records what the assertions need, and closes forms or clicks their
 * buttons; the assertions run after Main returns. The second test starts the ERP adapter and
 * application servers around Main. It also backs up OfflineData.db beside the program and restores
 * it afterwards, so the download leaves the file as it was.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Furious;
using Furious.Common;
using Furious.Data;
using NUnit.Framework;
using Selvirio.Business;
using Selvirio.K3ErpBusiness;
using Selvirio.Tests;

namespace Selvirio.Inventory.Tests
{
    /// <summary>
    /// The inventory client as its Main starts it: ApplicationRun.SetUp (Logger/Inventory/Device.config and
    /// OfflineData.db beside the program), the main window until it is closed, then TearDown.
    /// </summary>
    [TestFixture, NonParallelizable]
    public class InventoryClientJobTests
    {
        /// <summary>The next start in this process begins with no containers of this one (the adapter's list is static).</summary>
        [TearDown]
        public void Stop()
        {
            Global.Instance.ContainerAdapter.CleanAll();
        }

        [Test, Timeout(60000)]
        public void MainJoinsTheLocalDatabaseAndTheServerProxiesThenRunsTheMainWindow()
        {
            string title = null;
            int plans = -1;
            object inventory = null, erpAdapter = null;
            var timer = new Timer { Interval = 200 };
            timer.Tick += (sender, e) =>
            {
                // The timer is stopped first so this body runs only once, on the first tick after
                // Main has shown its window.
                timer.Stop();
                IContainerAdapter adapter = Global.Instance.ContainerAdapter;
                // The local database of the downloaded plans, through the code's SqliteDbFactory.
                plans = Convert.ToInt32(adapter.Resolve<ISingleDbAccess>().ExecuteScalar("Select count(*) From T_FaInventoryEntryAlterDept"));
                // The services DownLoadForm calls are the server's, reached through proxies.
                inventory = adapter.Resolve<IInventory>();
                erpAdapter = adapter.Resolve<IErpAdapter>();
                // OpenForms[0] is the only window open at this point; closing it ends Main's
                // message loop.
                title = System.Windows.Forms.Application.OpenForms[0].Text;
                System.Windows.Forms.Application.OpenForms[0].Close();
            };
            timer.Start();
            Program.Main();
            Assert.That(title, Is.EqualTo("资产盘点"));
            // The OfflineData.db beside the program holds no downloaded plan rows at the start.
            Assert.That(plans, Is.EqualTo(0));
            // The client resolves IInventory to the K3ErpBusiness proxy type rather than to a
            // local implementation.
            Assert.That(inventory, Is.InstanceOf<K3ErpBusiness.Proxy.Inventory>());
            Assert.That(erpAdapter, Is.Not.Null);
        }

        /// <summary>
        /// With 033 and 032 running (ServerHost) and the ERP account A01 holding an open plan and a counted one, the user
        /// opens the download window twice: the open plan is listed and downloaded into OfflineData.db; then it is no
        /// longer offered, and the download with nothing checked is refused.
        /// </summary>
        [Test, Timeout(120000)]
        public void OpenPlanOfTheAccountIsDownloadedIntoTheOfflineDatabaseOnce()
        {
            string offline = Path.Combine(Global.CurrentDirectory, "OfflineData.db");
            // The download writes into this shared file, so it is backed up here and restored in
            // finally.
            File.Copy(offline, offline + ".bak", true);
            Guid plan = Guid.NewGuid(), entry = Guid.NewGuid();
            string data = ServerHost.CreateDatabase(string.Format("Insert Into T_ErpInstance (FRowID, FNumber, FName) Values ('{0}', 'A01', 'Account A01')", Guid.NewGuid()));
            var account = new SingleDbAccess("Data Source=" + Path.Combine(data, "A01.db3") + ";BinaryGUID=False;", new DbAccess(new SqliteDbFactory()));
            account.ExecuteNonQuery(File.ReadAllText(Path.Combine(Global.CurrentDirectory, "Schema", "ErpAccount.sqlite.sql")));
            // PD001 is the open plan, with one entry and two department rows. PD000 carries 1 in
            // its last column, so PD001 is the only plan that should be offered.
            account.ExecuteNonQuery(string.Format(@"Insert Into T_FaInventory Values ('{0}', 'PD001', 'Main book', 'admin', '2024-05-06', 0);
                Insert Into T_FaInventory Values ('{2}', 'PD000', 'Main book', 'admin', '2024-01-06', 1);
                Insert Into T_FaInventoryEntry Values ('{1}', '{0}', 'FA-01', 'Lathe', 3, 4, 5, 'set', 1);
                Insert Into T_FaInventoryEntryAlterDept Values ('{2}', '{0}', '{1}', 5, 11, 60);
                Insert Into T_FaInventoryEntryAlterDept Values ('{3}', '{0}', '{1}', 5, 12, 40);
                Insert Into T_FaMasterData Values ('{2}', '{0}', 1, 11, 'Workshop', 'D11')", plan, entry, Guid.NewGuid(), Guid.NewGuid()));
            var listed = new List<string>();
            var messages = new List<string>();
            Form seen = null;
            int opened = 0;
            var timer = new Timer { Interval = 200 };
            timer.Tick += (sender, e) =>
            {
                // Each tick handles one state, checked in priority order. First it records and
                // closes any message box. Once a message has been seen, it closes the download
                // window. On a newly shown download window, it checks every plan, records the list
                // and clicks download. With only the main window open, it clicks the main window's
                // first button.
                var forms = System.Windows.Forms.Application.OpenForms.Cast<Form>().ToList();
                var main = forms.OfType<MainForm>().FirstOrDefault();
                var download = forms.OfType<DownLoadForm>().FirstOrDefault();
                var box = forms.FirstOrDefault(f => f.GetType().Name == "MessageBoxForm");
                if (box != null)
                {
                    // The message text is read by reflection from the message box form's private
                    // msgbox_text field.
                    messages.Add((string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box));
                    box.Close();
                }
                else if (download != null && messages.Count > 0)
                    download.Close();
                else if (download != null && download.Visible && download != seen)
                {
                    seen = download;
                    var plans = (ListView)download.Controls.Find("lvPlanList", true)[0];
                    foreach (ListViewItem item in plans.Items) item.Checked = true;
                    listed.Add(string.Join(",", plans.Items.Cast<ListViewItem>().Select(i => i.Text)));
                    // BeginInvoke queues the click so it runs after this tick returns; any modal
                    // box it opens therefore does not block the tick.
                    download.BeginInvoke((Action)((Button)download.Controls.Find("btnDownLoad", true)[0]).PerformClick);
                }
                else if (main != null && download == null)
                {
                    // opened counts the ticks that find only the main window open. The first two
                    // open the download window, and the third closes the main window, which ends
                    // Main.
                    if (++opened <= 2)
                        main.BeginInvoke((Action)main.Controls.OfType<Button>().First().PerformClick);
                    else
                        main.Close();
                }
            };
            try
            {
                // The ERP service serves account A01 from A01.db3 in the shared data folder, and
                // the application server runs with Inventory.config over that same folder.
                using (ServerHost.ErpService(data, new[] { "A01|Account A01|Data Source=|DataDirectory|A01.db3;BinaryGUID=False;" }, "A01|admin|secret"))
                using (ServerHost.AppServer("Inventory.config", data))
                {
                    timer.Start();
                    Program.Main();
                    timer.Stop();
                }
                // The second visit lists nothing because PD001 was already downloaded. Clicking
                // download with nothing checked produces the single message expected below.
                Assert.That(listed, Is.EqualTo(new[] { "PD001", "" }));
                Assert.That(messages, Is.EqualTo(new[] { "请先选择需要下载到采集器的盘点计划!" }));
                // The query joins the offline plan and entry back together and appends the
                // department row count and the master-data name.
                object downloaded = new SingleDbAccess("Data Source=" + offline, new DbAccess(new SqliteDbFactory())).ExecuteScalar(
                    @"Select i.FBillNo || '|' || i.FAccountNumber || '|' || e.FAssetName || '|' || e.FLimitCount || '|' || (Select count(*) From T_FaInventoryEntryAlterDept)
                    || '|' || (Select FItemName From T_FaMasterData) From T_FaInventory i Join T_FaInventoryEntry e On e.FInterID = i.FRowID");
                // The expected string shows that PD001 arrived with account A01, the Lathe entry,
                // both department rows and the Workshop master-data row.
                Assert.That(downloaded, Is.EqualTo("PD001|A01|Lathe|2|2|Workshop"));
            }
            finally
            {
                File.Copy(offline + ".bak", offline, true);
                Directory.Delete(data, true);
            }
        }
    }
}

using System;
using System.Windows.Forms;
using Furious;
using Furious.Common;
using Furious.Data;
using NUnit.Framework;
using Selvirio.Business;
using Selvirio.K3ErpBusiness;

namespace Selvirio.Inventory.Tests
{
    /// <summary>
    /// The inventory client as its Main starts it: ApplicationRun.SetUp (Logger/Inventory/Device.config and
    /// OfflineData.db beside the program), the main window until it is closed, then TearDown.
    /// </summary>
    [TestFixture, NonParallelizable]
    public class InventoryClientJobTests
    {
        [Test, Timeout(60000)]
        public void MainJoinsTheLocalDatabaseAndTheServerProxiesThenRunsTheMainWindow()
        {
            string title = null;
            int plans = -1;
            object inventory = null, erpAdapter = null;
            var timer = new Timer { Interval = 200 };
            timer.Tick += (sender, e) =>
            {
                timer.Stop();
                IContainerAdapter adapter = Global.Instance.ContainerAdapter;
                // The local database of the downloaded plans, through the code's SqliteDbFactory.
                plans = Convert.ToInt32(adapter.Resolve<ISingleDbAccess>().ExecuteScalar("Select count(*) From T_FaInventoryEntryAlterDept"));
                // The services DownLoadForm calls are the server's, reached through proxies.
                inventory = adapter.Resolve<IInventory>();
                erpAdapter = adapter.Resolve<IErpAdapter>();
                title = System.Windows.Forms.Application.OpenForms[0].Text;
                System.Windows.Forms.Application.OpenForms[0].Close();
            };
            timer.Start();
            Program.Main();
            Assert.That(title, Is.EqualTo("资产盘点"));
            Assert.That(plans, Is.EqualTo(0));
            Assert.That(inventory, Is.InstanceOf<K3ErpBusiness.Proxy.Inventory>());
            Assert.That(erpAdapter, Is.Not.Null);
        }
    }
}

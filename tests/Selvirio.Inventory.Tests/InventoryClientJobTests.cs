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
    /// The inventory client as its fixture starts it: ApplicationRun.SetUp (Logger/Inventory/Device.config and
    /// OfflineData.db beside the program), then Test runs the main window until it is closed.
    /// </summary>
    [TestFixture, NonParallelizable]
    public class InventoryClientJobTests
    {
        [Test, Timeout(60000)]
        public void SetUpJoinsTheLocalDatabaseAndTheServerProxiesThenTheMainWindowRuns()
        {
            var run = new ApplicationRun();
            run.SetUp();
            try
            {
                IContainerAdapter adapter = Global.Instance.ContainerAdapter;
                // The local database of the downloaded plans, through the code's SqliteDbFactory.
                var db = adapter.Resolve<ISingleDbAccess>();
                Assert.That(Convert.ToInt32(db.ExecuteScalar("Select count(*) From T_FaInventoryEntryAlterDept")), Is.EqualTo(0));
                // The services DownLoadForm calls are the server's, reached through proxies.
                Assert.That(adapter.Resolve<IInventory>(), Is.InstanceOf<K3ErpBusiness.Proxy.Inventory>());
                Assert.That(adapter.Resolve<IErpAdapter>(), Is.Not.Null);

                string title = null;
                var timer = new Timer { Interval = 200 };
                timer.Tick += (sender, e) =>
                {
                    timer.Stop();
                    title = System.Windows.Forms.Application.OpenForms[0].Text;
                    System.Windows.Forms.Application.OpenForms[0].Close();
                };
                timer.Start();
                run.Test();
                Assert.That(title, Is.EqualTo("资产盘点"));
            }
            finally
            {
                run.TearDown();
            }
        }
    }
}

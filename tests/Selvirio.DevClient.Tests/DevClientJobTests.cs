using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using log4net.Appender;
using log4net;
using log4net.Repository.Hierarchy;
using NUnit.Framework;
using Selvirio.Tests;

namespace Selvirio.DevClient.Tests
{
    /// <summary>
    /// The dev shell as its Main starts it (DevClient.config and Logger.config beside it), signing in to an
    /// in-process application server that has no License.licx: the server's no-licence rules refuse the design
    /// platform (DevAuthInfo) to every user, so the main window never opens and no session is held.
    /// </summary>
    [TestFixture, NonParallelizable]
    public class DevClientJobTests
    {
        [Test, Timeout(120000)]
        public void DesignUserIsRefusedWithoutALicenceAndNoMainWindowOpens()
        {
            // The start's own logger, which Logger.config leaves as it is.
            var log = new MemoryAppender();
            ((Logger)LogManager.GetLogger(typeof(Selvirio.UI.DesktopApplicationRun)).Logger).AddAppender(log);
            string data = ServerHost.CreateDatabase(
                string.Format("Insert Into T_User (FRowID, FName) Values ('{0}', 'admin')", Guid.NewGuid()));
            using (var server = ServerHost.AppServer("DevClient.config", data))
            {
                var shown = new List<string>();
                var timer = new Timer { Interval = 200 };
                timer.Tick += (sender, e) =>
                {
                    foreach (Form form in System.Windows.Forms.Application.OpenForms.Cast<Form>().ToList())
                    {
                        shown.Add(form.GetType().FullName);
                        form.Close();
                    }
                };
                timer.Start();
                Program.Main(new[] { "admin", "secret" });
                timer.Stop();

                Assert.That(log.GetEvents().Select(e => e.RenderedMessage),
                    Has.Some.Contains("设计平台未被授权使用"));
                Assert.That(shown, Is.Not.Empty, "the refusal is shown");
                Assert.That(shown, Has.None.EqualTo(typeof(MainForm).FullName));
                Assert.That(server.PassportCount, Is.EqualTo(0));
            }
            GC.Collect();
            GC.WaitForPendingFinalizers();
            Directory.Delete(data, true);
        }
    }
}
